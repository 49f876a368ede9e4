/*
 * Stand-in for the commercial PDF component (namespace Amyuni.PDFCreator), which no registry
 * serves. It holds only the members that brireTor calls: a document or an object in it keeps its
 * attributes by name, in the order they were added.
 */
using System.Collections.Generic;

namespace Amyuni.PDFCreator
{
    public enum IacHorzAlign
    {
        HAlignUndefined,
        HAlignLeft,
        HAlignCenter,
        HAlignRight
    }

    public enum IacAttributeType
    {
        iaBool = 1,
        iaWord,
        iaLong,
        iaReal,
        iaString,
        iaWideString,
        iaColor,
        iaEnum,
        iaIntegerEnum,
        iaValue,
        iaFile,
        iaFont,
        iaSingleSelection,
        iaIntArray,
        iaScrollBar,
        iaSpinButton,
        iaPoints,
        iaRect,
        iaDate,
        iaTime,
        // A bit of its own, combined with iaString or iaWideString.
        iaArray = 0x100
    }

    public enum IacObjectType
    {
        iaotForm = 1
    }

    public class IacAttribute
    {
        public IacAttribute(string name, IacAttributeType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public IacAttributeType Type { get; private set; }
        public object Value { get; set; }
        public string HelpString { get; set; }
        public byte Category { get; set; }
        /// <summary>Bit 1 marks an obsolete attribute.</summary>
        public uint Options { get; set; }
    }

    public class IacObject
    {
        private readonly List<IacAttribute> _attributes = new List<IacAttribute>();
        private readonly IacObject _document;

        /// <summary>Creates a document.</summary>
        public IacObject()
        {
        }

        /// <summary>Creates an object of the given type in a document.</summary>
        public IacObject(IacObject document, IacObjectType type)
        {
            _document = document;
            AddAttribute("ObjectType", IacAttributeType.iaLong);
            Attribute("ObjectType").Value = (int)type;
        }

        public object GetDocument()
        {
            return _document ?? this;
        }

        public void AddAttribute(string name, IacAttributeType type)
        {
            _attributes.Add(new IacAttribute(name, type));
        }

        public IacAttribute Attribute(string name)
        {
            return _attributes.Find(a => a.Name == name);
        }

        public IacAttribute AttributeByName(string name)
        {
            return Attribute(name);
        }

        public IacAttribute AttributeByIndex(int index)
        {
            return index >= 0 && index < _attributes.Count ? _attributes[index] : null;
        }
    }
}
