/*
 * Checks the helpers over the PDF component's objects and the grid conversions: reading and
 * defaulting attributes, the PropertySpecs built from a form field, fonts between attribute text
 * and Font in both directions, and multi-line text through the editor and converter. FormField
 * puts a DefaultFont in the document, which the font test relies on for a field whose Font has no
 * value.
 */
using Amyuni.PDFCreator;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;

namespace brireTor.Tests
{
    public class IacTests
    {
        /// <summary>
        /// Name Arial, 10 points, weight 700 (bold), italic 1, underline 0.
        /// </summary>
        private static IacObject FormField()
        {
            var document = new IacObject();
            document.SetAttribute("DefaultFont", IacAttributeType.iaValue, "Arial,10,700,1,0,");
            return new IacObject(document, IacObjectType.iaotForm);
        }

        [Fact]
        public void AttributeHelpersSetAndDefault()
        {
            IacObject field = FormField();
            // The field has no Name attribute, so Attribute returns null; these helpers are
            // extension methods that accept a null attribute.
            Assert.True(field.Attribute("Name").IsNullOrEmpty());
            Assert.Equal("none", field.Attribute("Name").GetAttributeOrDefaut("none"));

            // SetAttribute adds the missing attribute, after which an existing value wins over the
            // default given.
            field.SetAttribute("Name", IacAttributeType.iaValue, "Total");
            Assert.Equal("Total", field.Attribute("Name").GetAttributeOrDefaut("none"));
            Assert.Equal("Total", field.GetAttributeSetDefault("Name", IacAttributeType.iaValue, "Sum"));

            // Width has no value yet, so GetAttributeSetDefault stores 5 and returns it.
            field.AddAttribute("Width", IacAttributeType.iaLong);
            Assert.Equal(5, field.GetAttributeSetDefault("Width", IacAttributeType.iaLong, 5));
            Assert.Equal(5, field.Attribute("Width").Value);
            // Read from the ObjectType attribute that the field's constructor stored.
            Assert.Equal(IacObjectType.iaotForm, field.GetObjectType());
        }

        [Fact]
        public void PropertySpecsDescribeAFormField()
        {
            IacObject field = FormField();
            field.SetAttribute("Author", IacAttributeType.iaValue, "me");
            field.SetAttribute("Old", IacAttributeType.iaBool, true);
            // Bit 1 marks Old as obsolete, so it gets no spec.
            field.Attribute("Old").Options = 1;
            field.SetAttribute("Values", IacAttributeType.iaValue, "one\rtwo");
            field.SetAttribute("FieldToSuppress", IacAttributeType.iaValue, "Other");
            field.SetAttribute("Align", IacAttributeType.iaEnum, (short)1);
            // The help string becomes the spec's Description and category 'B' its Borders
            // category.
            field.CreateAttribute("BorderColor", IacAttributeType.iaColor, "Colour of the border", 'B');
            field.Attribute("BorderColor").Value = ColorTranslator.ToWin32(Color.Red);

            var specs = field.GetPropertySpecs().ToDictionary(spec => spec.Name);

            // These appear under Custom Attributes although the field never set them.
            foreach (string name in new[] { "GroupName", "CanAnnex", "AnnexTitle", "Caps" })
                Assert.Equal("Custom Attributes", specs[name].Category);
            Assert.DoesNotContain("Author", specs.Keys);
            Assert.DoesNotContain("Old", specs.Keys);
            // Text with "\r" becomes a MultiLineString whose default is the current text, with
            // converter and editor named by full type name for PropertyBag to create.
            Assert.Equal(typeof(MultiLineString), specs["Values"].Type);
            Assert.Equal(new MultiLineString("one\rtwo"), specs["Values"].DefaultValue);
            Assert.Equal(typeof(MultiLineStringConverter).FullName, specs["Values"].ConverterTypeName);
            Assert.Equal(typeof(MultiLineStringEditor).FullName, specs["Values"].EditorTypeName);
            Assert.Equal(typeof(EnumNameConverter).FullName, specs["FieldToSuppress"].ConverterTypeName);
            Assert.Equal(typeof(EnumConverter).FullName, specs["Align"].ConverterTypeName);
            // iaColor attributes are edited as Color.
            Assert.Equal(typeof(Color), specs["BorderColor"].Type);
            Assert.Equal("Borders", specs["BorderColor"].Category);
            Assert.Equal("Colour of the border", specs["BorderColor"].Description);
            // The coordinates are listed although they aren't attributes of the field.
            foreach (string name in new[] { "X", "Y", "Width", "Height" })
                Assert.Equal("Coordinates", specs[name].Category);
        }

        [Fact]
        public void FontsConvertForTheGridAndBack()
        {
            // Colours go both ways in PropertyBagTests, through the bag.
            IacObject field = FormField();
            // Without a value the font comes from DefaultFont: 10 points, bold and italic.
            field.AddAttribute("Font", IacAttributeType.iaFont);
            var font = (Font)IacConverter.ConvertForGrid(field, field.Attribute("Font"));
            Assert.Equal(10f, font.Size);
            Assert.True(font.Bold && font.Italic && !font.Underline);

            // Weight 400 isn't bold; the last flag sets underline.
            field.Attribute("Font").Value = "Arial,12,400,0,1,";
            font = (Font)IacConverter.ConvertForGrid(field, field.Attribute("Font"));
            Assert.True(!font.Bold && !font.Italic && font.Underline);
            // Written back as name, size, weight, italic flag, underline flag, each followed by a
            // comma.
            Assert.Equal(font.Name + ",12,400,0,1,", IacConverter.ConvertFromGrid(new PropertySpecEventArgs(null, font)));

            // A fractional size keeps its point where the locale writes a comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // German writes 10.5 as "10,5", which would clash with the commas between the
                // parts; the size must still come back as 10.5.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                field.Attribute("Font").Value = IacConverter.ConvertFromGrid(new PropertySpecEventArgs(null, new Font("Arial", 10.5f, FontStyle.Bold)));
                font = (Font)IacConverter.ConvertForGrid(field, field.Attribute("Font"));
                Assert.Equal(10.5f, font.Size);
                Assert.True(font.Bold);
            }
            finally
            {
                // Restores the culture so later tests run under their own.
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Plays the grid's editor service: GetService returns itself for any type, and ShowDialog
        /// checks the lines split at "\r", replaces them and reports OK without showing the form.
        /// </summary>
        private class EditorService : IWindowsFormsEditorService, IServiceProvider
        {
            public object GetService(Type serviceType) => this;
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }

            public DialogResult ShowDialog(Form dialog)
            {
                TextBox textBox = dialog.Controls.OfType<TextBox>().Single();
                Assert.Equal(new[] { "one", "two" }, textBox.Lines);
                textBox.Lines = new[] { "one", "three" };
                return DialogResult.OK;
            }
        }

        [Fact]
        public void MultiLineTextIsEditedAsLines()
        {
            IacObject field = FormField();
            // A string type combined with the iaArray bit is shown as a MultiLineString too.
            field.SetAttribute("Lines", IacAttributeType.iaString | IacAttributeType.iaArray, "one\rtwo");
            object forGrid = IacConverter.ConvertForGrid(field, field.Attribute("Lines"));
            Assert.Equal(new MultiLineString("one\rtwo"), forGrid);

            var bag = new IacPropertyBag { SelectedObject = field };
            bag.Properties.AddRange(field.GetPropertySpecs());
            PropertyDescriptor lines = TypeDescriptor.GetProperties(bag)["Lines"];
            // The editor is created from the spec's EditorTypeName through the bag's descriptor.
            var editor = (MultiLineStringEditor)lines.GetEditor(typeof(System.Drawing.Design.UITypeEditor));
            object edited = editor.EditValue(null, new EditorService(), forGrid);
            // The editor hands back the lines "one" and "three", which ConvertFromGrid joins with
            // "\r".
            Assert.Equal("one\rthree", IacConverter.ConvertFromGrid(new PropertySpecEventArgs(null, edited)));
            var converter = (MultiLineStringConverter)lines.Converter;
            Assert.Equal("one\rthree", converter.ConvertToString(edited));
            // A grid that converts the editor's value to the property's type must still get the lines.
            Assert.Same(edited, converter.ConvertFrom(edited));
        }
    }
}
