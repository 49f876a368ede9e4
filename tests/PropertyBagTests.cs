/*
 * Tests that specs added to a property table or bag show up through TypeDescriptor as property
 * descriptors, which is how a property grid reads and writes them. The first test uses the table's
 * own value store and checks category, serialization and reset against the spec's default. The
 * second ties the bag's GetValue and SetValue events to an attribute of the selected object,
 * converting between grid and stored values, and checks a round trip.
 */
using Amyuni.PDFCreator;
using System.ComponentModel;
using System.Drawing;
using Xunit;

namespace brireTor.Tests
{
    public class PropertyBagTests
    {
        [Fact]
        public void PropertyTableValuesAreThePropertiesOfTheGrid()
        {
            var table = new PropertyTable();
            table.Properties.Add(new PropertySpec("Title", typeof(string)) { Category = "Data", DefaultValue = "none" });
            table["Title"] = "Invoice";

            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(table);
            PropertyDescriptor title = properties["Title"];
            Assert.Equal("Data", title.Category);
            Assert.Equal("Invoice", title.GetValue(table));
            // "Invoice" differs from the default "none", so the value is expected to need
            // serializing.
            Assert.True(title.ShouldSerializeValue(table));

            title.SetValue(table, "Receipt");
            Assert.Equal("Receipt", table["Title"]);
            title.ResetValue(table);
            Assert.Equal("none", table["Title"]);
            // After the reset the value equals the default, so nothing is left to reset.
            Assert.False(title.CanResetValue(table));
        }

        [Fact]
        public void EditsThroughTheBagChangeTheSelectedObject()
        {
            var field = new IacObject(new IacObject(), IacObjectType.iaotForm);
            // The color is stored as a Win32 integer rather than a Color, so the grid side needs
            // conversion both ways.
            field.SetAttribute("BorderColor", IacAttributeType.iaColor, ColorTranslator.ToWin32(Color.Red));
            var bag = new IacPropertyBag { SelectedObject = field };
            bag.Properties.AddRange(field.GetPropertySpecs());
            // These handlers send each read and write to the selected field's attribute of the
            // same name.
            bag.GetValue += (sender, e) =>
            {
                var selected = (IacObject)((IacPropertyBag)sender).SelectedObject;
                e.Value = IacConverter.ConvertForGrid(selected, selected.Attribute(e.Property.Name));
            };
            bag.SetValue += (sender, e) =>
                ((IacObject)((IacPropertyBag)sender).SelectedObject).Attribute(e.Property.Name).Value = IacConverter.ConvertFromGrid(e);

            PropertyDescriptor borderColor = TypeDescriptor.GetProperties(bag)["BorderColor"];
            // The descriptor's converter turns "Blue" into a Color first, and the assert below
            // expects the attribute to hold its Win32 form.
            borderColor.SetValue(bag, borderColor.Converter.ConvertFromInvariantString("Blue"));

            Assert.Equal(ColorTranslator.ToWin32(Color.Blue), field.Attribute("BorderColor").Value);
            // ARGB values are compared because Color equality also compares names and known-color
            // state, not just the channels.
            Assert.Equal(Color.Blue.ToArgb(), ((Color)borderColor.GetValue(bag)).ToArgb());
        }
    }
}
