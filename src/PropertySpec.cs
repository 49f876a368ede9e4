/*
 * Describes one property that a PropertyBag shows in a PropertyGrid, and the arguments with which
 * the bag asks for its value or hands on a new one.
 */
using System;

namespace brireTor
{
    public class PropertySpec
    {
        public PropertySpec(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; set; }
        public Type Type { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// What the grid's Reset gives, and the value the grid shows as unchanged.
        /// </summary>
        public object DefaultValue { get; set; }
        /// <summary>
        /// Full name of a TypeConverter, looked up in this assembly.
        /// </summary>
        public string ConverterTypeName { get; set; }
        /// <summary>
        /// Full name of a UITypeEditor, looked up in this assembly.
        /// </summary>
        public string EditorTypeName { get; set; }
    }

    public class PropertySpecEventArgs : EventArgs
    {
        public PropertySpecEventArgs(PropertySpec property, object value)
        {
            Property = property;
            Value = value;
        }

        public PropertySpec Property { get; private set; }
        public object Value { get; set; }
    }

    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
