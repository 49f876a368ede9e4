using System.Collections.Generic;

namespace brireTor
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using Amyuni.PDFCreator;

	/// <summary>
	/// Summary description for IacConverter.
	/// </summary>
	public class IacConverter
	{

        #region PROPERTY GRID EDITING & FORMATTING
        public static object ConvertForGrid(IacObject obj, IacAttribute attrib)
		{
			// Convert a value to enable it to show up in a property grid
			object ret = null;
			switch(attrib.Type)
			{
					// Multi-line data - convert from stringarray -- store in MultiLineStringEditor
				case IacAttributeType.iaString | IacAttributeType.iaArray:
				case IacAttributeType.iaWideString | IacAttributeType.iaArray:
					ret = new MultiLineString(attrib.Value == null ? "":attrib.Value.ToString());
					break;

					// Values for List boxes
				case IacAttributeType.iaValue:
					ret = attrib.Value;
					if(attrib.Name == "Values")
						ret = new MultiLineString(attrib.Value == null ? "":attrib.Value.ToString());
					break;

					// Color - convert from OLE to .net
				case IacAttributeType.iaColor:
					ret = System.Drawing.ColorTranslator.FromWin32((int)attrib.Value);
					break;

					// Font - convert from string to system.drawing.font
				case IacAttributeType.iaFont:
					string strValue = attrib.Value == null ? ((IacObject)obj.GetDocument()).Attribute("DefaultFont").Value.ToString():attrib.Value.ToString();
					string[] fontInfo = strValue.Split(",".ToCharArray());

					string fontName = fontInfo[0];
					float fontSize = Convert.ToSingle(fontInfo[1], CultureInfo.InvariantCulture);
					bool fontBold = (Convert.ToInt32(fontInfo[2]) >= 700);
					bool fontItalic = (Convert.ToInt32(fontInfo[3]) == 1);
					bool fontUnderline = (Convert.ToInt32(fontInfo[4]) == 1);

					// Setup font style
					FontStyle fs = FontStyle.Regular;
					if(fontBold)
						fs = fs | FontStyle.Bold;
					if(fontItalic)
						fs = fs | FontStyle.Italic;
					if(fontUnderline)
						fs = fs | FontStyle.Underline;

					ret = new System.Drawing.Font(fontName, fontSize,fs);
				break;

				default:
					ret = attrib.Value;
					break;
			}
			return ret;
		}

		public static object ConvertFromGrid(PropertySpecEventArgs e)
		{
			// Convert a value away from the property grid
			// Order of checks is important
			object ret = e.Value;

			// String array -- stored as strings
			if(e.Value is string[])
			{
				ret = String.Join("\r",e.Value as string[]);
			}

			// Font -- stored as string
			if(e.Value is System.Drawing.Font)
			{
				System.Drawing.Font fnt = e.Value as System.Drawing.Font;
				string strFont = fnt.Name + "," + Convert.ToString(fnt.Size, CultureInfo.InvariantCulture) + "," + (fnt.Bold?"700":"400") + "," +
					(fnt.Italic?"1":"0") + "," + (fnt.Underline?"1":"0") + ",";
				ret = strFont;
			}

			// Color - Convert from .net to OLE colors
			if(e.Value is System.Drawing.Color)
			{
				ret = System.Drawing.ColorTranslator.ToWin32((Color) e.Value);
			}

			return ret;
		}
        #endregion PROPERTY GRID EDITING & FORMATTING
	}
}
