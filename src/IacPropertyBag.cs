/*
 * Adds a settable SelectedObject to PropertyBag; nothing shown here reads it.
 */
using System;
using System.Linq;

namespace brireTor
{
    /// <summary>
    /// Inherits from PropertyBag an propvides a read/write property, SelectedObject , of type Object
    /// </summary>
    public class IacPropertyBag : PropertyBag
    {
        public object SelectedObject { get; set; }

    }
}
