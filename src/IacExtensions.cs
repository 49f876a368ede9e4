/*
 * Extension methods on the PDFCreator IacObject and IacAttribute types. They cover null checks,
 * attribute creation, and building PropertySpec lists for a property grid. GetPropertySpecs makes
 * sure form objects carry four custom attributes, then walks every attribute by index through
 * GetPropertySpec. GetPropertySpec filters each attribute and builds its spec from GetDotNetType,
 * GetAttributeCategory and IacConverter.ConvertForGrid. GetPropertySpecs then appends coordinate
 * specs and the Values and FieldToSuppress specs, which GetPropertySpec deliberately excludes.
 */
namespace brireTor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Amyuni.PDFCreator;

    public static class IacExtensions
    {
        // check if the attribute is empty or null 
        public static bool IsNullOrEmpty(this IacAttribute attrib)
        {
            // Only a missing attribute or a null Value counts as empty. Any non-null value counts
            // as set, whatever its content.
            if (attrib == null || attrib.Value == null)
                return true;

            return false;
        }

        /// <summary>
        /// Returns defaultValue without storing it, unlike GetAttributeSetDefault, which writes the
        /// default onto the object.
        /// </summary>
        public static object GetAttributeOrDefaut(this IacAttribute attrib, object defaultValue)
        {
            if (IsNullOrEmpty(attrib))
                return defaultValue;

            return attrib.Value;
        }

        #region IacObject Convenience Methods

        /// <summary>
        /// The attribute is added with the given type only when the object lacks it. For an
        /// existing attribute the type argument is ignored and only Value is overwritten.
        /// </summary>
        public static void SetAttribute(this IacObject iacObject, string attribute, IacAttributeType type, object value)
        {
            // set the attrbute
            // check if this attribute is new
            if(iacObject.Attribute(attribute) == null)
            {
                iacObject.AddAttribute(attribute, type);
            }

            iacObject.Attribute(attribute).Value = value;
        }

        /// <summary>
        /// Sets only the help text and category and leaves Value untouched. The category char is
        /// stored as its byte code, which GetAttributeCategory maps back, e.g. 'X' to "Custom
        /// Attributes". Convert.ToByte throws for a char above 255.
        /// </summary>
        public static void CreateAttribute(this IacObject iacObject, string attribute, IacAttributeType type, string helpString, char category)
        {
            // set the attrbute
            // check if this attribute is new
            if (iacObject.Attribute(attribute) == null)
            {
                iacObject.AddAttribute(attribute, type);
            }

            iacObject.Attribute(attribute).HelpString = helpString;
            iacObject.Attribute(attribute).Category = Convert.ToByte(category);
        }

        /// <summary>
        /// Writes defaultValue only when the attribute is missing or null, then reads Value back,
        /// so the result is whatever the attribute holds after the write.
        /// </summary>
        public static object GetAttributeSetDefault(this IacObject iacObject, string attribute, IacAttributeType type, object defaultValue)
        {
            // if empty/null, set to the default
            if (IsNullOrEmpty(iacObject.Attribute(attribute)))
                SetAttribute(iacObject, attribute, type, defaultValue);

            return iacObject.Attribute(attribute).Value;
        }

        /// <summary>
        /// The ObjectType attribute must exist and hold a boxed int, because unboxing any other
        /// type throws InvalidCastException.
        /// </summary>
        public static IacObjectType GetObjectType(this IacObject iacObject)
        {
            return (IacObjectType)(int)iacObject.Attribute("ObjectType").Value;
        }

        #endregion IacObject Convenience Methods

        #region PropertyGrid related 
        public static IList<PropertySpec> GetPropertySpecs(this IacObject obj)
        {
            var specs = new List<PropertySpec>();

            // Form objects get the four category 'X' attributes created before enumeration, so the
            // loop below picks them up. If they already exist, only their help text and category
            // are reset.
            if (GetObjectType(obj) == IacObjectType.iaotForm)
            {
                // add these
                obj.CreateAttribute("GroupName", IacAttributeType.iaValue, "Fields with same GroupName will auto-fill", 'X');
                obj.CreateAttribute("CanAnnex", IacAttributeType.iaBool, "Can this field be annexed?", 'X');
                obj.CreateAttribute("AnnexTitle", IacAttributeType.iaValue, "Title used if field is annexed", 'X');
                obj.CreateAttribute("Caps", IacAttributeType.iaBool, "Force field contents to be CAPS", 'X');
            }

            // The object needs at least one attribute, because index 0 goes to GetPropertySpec
            // without a null check. The loop ends when the next index returns null.
            int c = 0;
            while (true)
            {
                IacAttribute att = obj.AttributeByIndex(c);

                var pSpec = obj.GetPropertySpec(att);

                if(pSpec != null)
                    specs.Add(pSpec);

                //if this is the last attribute of the shape, boil
                if (obj.AttributeByIndex(++c) == null) 
                    break;
            } //end while

            // Add other elements to it (dimensions etc)
            // Add the 4 coordinates
            specs.Add(new PropertySpec("X", typeof(Int32)) { Category = "Coordinates", Description = "X position (in Twips)" });
            specs.Add(new PropertySpec("Y", typeof(Int32)) { Category = "Coordinates", Description = "Y position (in Twips)" });
            specs.Add(new PropertySpec("Width", typeof(Int32)) { Category = "Coordinates", Description = "Object Width (in Twips)" });
            specs.Add(new PropertySpec("Height", typeof(Int32)) { Category = "Coordinates", Description = "Object Height (in Twips)" });

            // Add comboboxvalues (since always names values even though Values)
            IacAttribute tempatt = obj.AttributeByName("Values");
            // Values and FieldToSuppress are on GetPropertySpec's excluded list, so they are added
            // here with their own converter settings.
            PropertySpec tempSpec;
            if(tempatt != null)
            {
                // Values is always typed as MultiLineString. For iaValue and string-array types,
                // ConvertForGrid also wraps its value in a MultiLineString, so the default matches
                // that type.
                tempSpec = new PropertySpec(tempatt.Name, typeof(MultiLineString)) 
                { 
                    Category = tempatt.GetAttributeCategory(),
                    Description =tempatt.HelpString,
                    DefaultValue = IacConverter.ConvertForGrid(obj, tempatt),
               };

                tempSpec.ConverterTypeName = typeof(MultiLineStringConverter).FullName;
                tempSpec.EditorTypeName = typeof(MultiLineStringEditor).FullName;

                specs.Add(tempSpec);
            }

            tempatt = obj.AttributeByName("FieldToSuppress");
            if(tempatt != null)
            {
                // FieldToSuppress appears as a string edited through EnumNameConverter.
                tempSpec = new PropertySpec(tempatt.Name, typeof(string))  { Category = tempatt.GetAttributeCategory(),Description =tempatt.HelpString,DefaultValue = IacConverter.ConvertForGrid(obj, tempatt)};
                tempSpec.ConverterTypeName = typeof(EnumNameConverter).FullName;
                specs.Add(tempSpec);
            }

            return specs;
        }

        /// <summary>
        /// Returns null for excluded names, for types GetDotNetType does not map, and for
        /// attributes with bit 0 of Options set. Callers must skip a null result.
        /// </summary>
        public static PropertySpec GetPropertySpec(this IacObject obj, IacAttribute attribute)
        {
            PropertySpec pSpec = null;
            // The name is upper-cased and wrapped in commas before the lookup, so only whole names
            // match. "Locked" becomes ",LOCKED," and matches, while "Lock" becomes ",LOCK," and
            // does not.
            var deletedAttribs = ",LAYERID,AUTHOR,MODIFIED,LOCKED,ANNOTATION,ANNOTATIONTYPE,VALUES,SUPPRESSOR,FIELDTOSUPPRESS,";

            if(!deletedAttribs.Contains(("," + attribute.Name.ToUpper() + ",")))
            {
                // get the pspec from each attrib
                Type dotNetType = GetDotNetType(attribute);

                // skip obsolete attributes
                if (dotNetType != null && (attribute.Options & 1u) == 0)
                {
                    // next add it as a property
                    pSpec = new PropertySpec(attribute.Name, dotNetType)
                    {
                        Category = attribute.GetAttributeCategory(),
                        Description = attribute.HelpString,
                        DefaultValue = IacConverter.ConvertForGrid(obj, attribute)
                    };

                    // special case for enums
                    if (attribute.Type == IacAttributeType.iaEnum)
                    {
                        // iaEnum maps to Int16 in GetDotNetType, and this Int16 property gets
                        // EnumConverter attached.
                        pSpec.ConverterTypeName = typeof(EnumConverter).FullName;
                    }

                    // special case data stored in IAC as strings for multi-lines
                    if (attribute.Type == (IacAttributeType.iaString | IacAttributeType.iaArray) || attribute.Type == (IacAttributeType.iaWideString | IacAttributeType.iaArray))
                    {
                        // Both string-array types hold one string, matching the MultiLineString
                        // value that ConvertForGrid supplies as the default.
                        pSpec.ConverterTypeName = typeof(MultiLineStringConverter).FullName;
                        pSpec.EditorTypeName = typeof(MultiLineStringEditor).FullName;
                    }
                } //end if
            }

            return pSpec;
        }

        /// <summary>
        /// Reads the byte category as a char. Any code not listed, including lower-case letters,
        /// falls back to "Misc".
        /// </summary>
        public static string GetAttributeCategory(this IacAttribute attribute)
        {
            char category = (char)attribute.Category;
            string strCategory = "Misc";

            switch (category)
            {
                case 'A':
                    strCategory = "Advanced";
                    break;
                case 'B':
                    strCategory = "Borders";
                    break;
                case 'C':
                    strCategory = "Fills";
                    break;
                case 'D':
                    strCategory = "Data";
                    break;
                case 'E':
                    strCategory = "Text";
                    break;
                case 'F':
                    strCategory = "Shading";
                    break;
                case 'G':
                    strCategory = "Group 1";
                    break;
                case 'H':
                    strCategory = "Group 2";
                    break;
                case 'M':
                    strCategory = "Methods";
                    break;
                case 'S':
                    strCategory = "Section";
                    break;
                case 'T':
                    strCategory = "Caption";
                    break;
                case '*':
                    strCategory = "Standard";
                    break;
                case 'X':
                    strCategory = "Custom Attributes";
                    break;
                default:
                    strCategory = "Misc";
                    break;
            }

            return strCategory;
        }
        #endregion PropertyGrid related 

        #region Misc
        /// <summary>
        /// Returns null for every type without a mapping, which makes GetPropertySpec leave that
        /// attribute out of the grid.
        /// </summary>
        public static Type GetDotNetType(this IacAttribute attrib)
		{
			Type ret = null;
			switch(attrib.Type)
			{
				case IacAttributeType.iaBool:
					ret = typeof(bool);
					break;
				case IacAttributeType.iaWord:
					ret = typeof(Int16);
					break;
				case IacAttributeType.iaLong:
					ret = typeof(Int32);
					break;
				case IacAttributeType.iaReal:
					ret = typeof(float);
					break;

					// Our types -- Drawing.Color:-> OLE Color & Drawing.Font
				case IacAttributeType.iaWideString | IacAttributeType.iaArray: //This array type is actually stored as strings
				case IacAttributeType.iaString | IacAttributeType.iaArray:
					ret = typeof(MultiLineString);
					break;
				case IacAttributeType.iaColor:
					ret = typeof(Color);
					break;
				// iaEnum is exposed as Int16, while iaIntegerEnum is exposed as System.Enum.
				case IacAttributeType.iaEnum:
					ret = typeof(Int16);
					break;
				case IacAttributeType.iaIntegerEnum:
					ret = typeof(System.Enum);
					break;
				case IacAttributeType.iaValue:
					ret = typeof(string);
					break;
				case IacAttributeType.iaFile:
					ret = typeof(System.IO.File); // What kind of data are we supposed to expect from Amyuni for files
					break;
				case IacAttributeType.iaFont:
					ret = typeof(Font); // Not true -- but stored that way.
					break;
				case IacAttributeType.iaSingleSelection: //No example -- data type ??
					break;
				case IacAttributeType.iaIntArray: //No example -- data type Byte[] ??
					break;
				case IacAttributeType.iaScrollBar: //No example -- data type ?? (Combination of bools?)
					break;
				case IacAttributeType.iaSpinButton: //No example -- data type ?? (Combination of bools?)
					break;
				case IacAttributeType.iaPoints: //Not sure -- maybe something like 1,2
					break;
				case IacAttributeType.iaRect: //Not sure -- maybe list of 2 points?
					break;
				case IacAttributeType.iaDate: //Not sure -- maybe something like Sep-15-1945
					break;
				case IacAttributeType.iaTime: //Not sure -- maybe something like 1945
					break;
				default:
					break;
			}
			return ret;
		}
        #endregion Misc
    }
}
