/*
 * Converters that IacExtensions names for the property grid: EnumConverter for iaEnum attributes,
 * whose values are Int16, and EnumNameConverter for the FieldToSuppress text.
 */
using System.ComponentModel;

namespace brireTor
{
    public class EnumConverter : Int16Converter
    {
    }

    public class EnumNameConverter : StringConverter
    {
    }
}
