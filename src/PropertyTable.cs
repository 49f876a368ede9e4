/*
 * Supplies property grid values from a hashtable keyed by property name. Values stored through the
 * indexer show up in the grid, and edits made in the grid are written back to the same table,
 * where the indexer can read them.
 */
using System.Collections;
using System.Linq;

namespace brireTor
{
    /// <summary>
    /// This component is what drives the property grid by providing a  
    /// PropertyBag 
    /// </summary>
    public class PropertyTable : PropertyBag
    {
        Hashtable propValues;

        public PropertyTable()
        {
            propValues = new Hashtable();
        }

        /// <summary>
        /// Reading a key that was never set returns null instead of throwing.
        /// </summary>
        public object this[string key]
        {
            get
            {
                return propValues[key];
            }

            set
            {
                propValues[key] = value;
            }
        }

        /// <summary>
        /// Retieves a value from the hashtable
        /// </summary>
        /// 
        /// <param name="e">
        /// A PropertySpecEventArgs that contains the event data is hosted in the property grid.
        /// </param>
        protected override void OnGetValue(PropertySpecEventArgs e)
        {
            // The value is looked up by the property spec's name, so each spec name must match a
            // key used with the indexer.
            e.Value = propValues[e.Property.Name];
            base.OnGetValue(e);
        }

        /// <summary>
        /// Sets a value tro the hashtable
        /// </summary>
        /// 
        /// <param name="e">
        /// A PropertySpecEventArgs that contains the event data is hosted in the property grid.
        ///</param>
        protected override void OnSetValue(PropertySpecEventArgs e)
        {
            propValues[e.Property.Name] = e.Value;
            base.OnSetValue(e);
        }
    }
}
