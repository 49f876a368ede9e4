/*
 * Shows the entries of Properties in a PropertyGrid as the properties of one object, when the bag
 * is the grid's SelectedObject. A value is read through OnGetValue and written through OnSetValue;
 * the base methods raise the GetValue and SetValue events, so a derived class overrides them or a
 * caller handles the events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace brireTor
{
    /// <summary>
    /// A PropertyGrid asks this descriptor, not reflection, which properties the object has, so the
    /// specs in Properties appear as real properties.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        public PropertyBag()
        {
            // The list starts empty and may change at any time; each property query builds its
            // descriptors anew, so a refreshed grid shows the current list.
            Properties = new List<PropertySpec>();
        }

        public List<PropertySpec> Properties { get; private set; }

        /// <summary>
        /// With no handler attached, every value reads as null.
        /// </summary>
        public event PropertySpecEventHandler GetValue;
        public event PropertySpecEventHandler SetValue;

        /// <summary>
        /// Virtual so a derived bag can supply values without the events.
        /// </summary>
        protected virtual void OnGetValue(PropertySpecEventArgs e)
        {
            GetValue?.Invoke(this, e);
        }

        protected virtual void OnSetValue(PropertySpecEventArgs e)
        {
            SetValue?.Invoke(this, e);
        }

        #region ICustomTypeDescriptor
        /// <summary>
        /// Passing true makes TypeDescriptor read the class's own metadata instead of calling back
        /// into this descriptor, which would recurse.
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);
        string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        /// <summary>
        /// No property is marked as the default one.
        /// </summary>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => null;
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(this, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => ((ICustomTypeDescriptor)this).GetProperties(null);
        /// <summary>
        /// The bag itself owns every property, so each descriptor receives it as its component.
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;

        /// <summary>
        /// The attribute filter is ignored, so every spec is listed in list order.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return new PropertyDescriptorCollection(Properties.Select(spec => new PropertySpecDescriptor(spec)).ToArray());
        }
        #endregion ICustomTypeDescriptor

        /// <summary>
        /// Turns one PropertySpec into the descriptor the grid reads and writes through.
        /// </summary>
        private class PropertySpecDescriptor : PropertyDescriptor
        {
            private readonly PropertySpec _spec;

            public PropertySpecDescriptor(PropertySpec spec)
                : base(spec.Name, new Attribute[] { new CategoryAttribute(spec.Category), new DescriptionAttribute(spec.Description) })
            {
                _spec = spec;
            }

            /// <summary>
            /// Ties the descriptor to PropertyBag, since GetValue and SetValue cast their component
            /// to it.
            /// </summary>
            public override Type ComponentType => typeof(PropertyBag);
            public override bool IsReadOnly => false;
            public override Type PropertyType => _spec.Type;

            /// <summary>
            /// Without a named converter the base picks one for PropertyType; a named one is
            /// created anew each time this property is read.
            /// </summary>
            public override TypeConverter Converter =>
                _spec.ConverterTypeName == null ? base.Converter : (TypeConverter)CreateNamed(_spec.ConverterTypeName);

            public override object GetEditor(Type editorBaseType)
            {
                // The named editor is returned whatever editorBaseType is asked for.
                return _spec.EditorTypeName == null ? base.GetEditor(editorBaseType) : CreateNamed(_spec.EditorTypeName);
            }

            /// <summary>
            /// Asks the bag with a null value; whatever the handler or override puts in e.Value is
            /// the result.
            /// </summary>
            public override object GetValue(object component)
            {
                var e = new PropertySpecEventArgs(_spec, null);
                ((PropertyBag)component).OnGetValue(e);
                return e.Value;
            }

            /// <summary>
            /// ValueChanged is raised after the bag has been told, so listeners see the new value
            /// when they read it.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                ((PropertyBag)component).OnSetValue(new PropertySpecEventArgs(_spec, value));
                OnValueChanged(component, EventArgs.Empty);
            }

            /// <summary>
            /// The grid shows a value in bold when this is true; object.Equals uses the value's own
            /// Equals, so a MultiLineString with the same text as the default counts as unchanged.
            /// </summary>
            public override bool ShouldSerializeValue(object component) => !Equals(GetValue(component), _spec.DefaultValue);
            public override bool CanResetValue(object component) => ShouldSerializeValue(component);
            /// <summary>
            /// Goes through SetValue, so a reset reaches the bag's SetValue handling and raises
            /// ValueChanged like an edit.
            /// </summary>
            public override void ResetValue(object component) => SetValue(component, _spec.DefaultValue);

            private static object CreateNamed(string typeName)
            {
                // The name must be a full type name in the assembly holding PropertyBag; GetType
                // throws when it is absent, and the type needs a public parameterless constructor.
                return Activator.CreateInstance(typeof(PropertyBag).Assembly.GetType(typeName, true));
            }
        }
    }
}
