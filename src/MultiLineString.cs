/*
 * The text of a multi-line attribute, its lines separated by "\r"; the property grid shows it
 * through MultiLineStringConverter and edits it in MultiLineStringEditor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace brireTor
{
    public class MultiLineString
    {
        private readonly string _text;

        public MultiLineString(string text)
        {
            _text = text;
        }

        public override string ToString() => _text;
        public override bool Equals(object obj) => obj is MultiLineString other && other._text == _text;
        public override int GetHashCode() => _text.GetHashCode();
    }

    /// <summary>
    /// Shows a MultiLineString, or the lines that the editor handed back, as one text, and turns
    /// typed text back into a MultiLineString. The editor's lines pass through unchanged, because
    /// a grid that converts every new value to the property's type must still hand them on as
    /// string[], which IacConverter.ConvertFromGrid joins.
    /// </summary>
    public class MultiLineStringConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(string[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string[])
                return value;
            return value is string text ? new MultiLineString(text) : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is string[] lines)
                return String.Join("\r", lines);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// The grid's "..." editor: a modal dialog with a multi-line text box that hands back the
    /// edited lines as string[], or the value unchanged when it is cancelled.
    /// </summary>
    public class MultiLineStringEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            using (var form = new Form { Text = "Lines", Width = 400, Height = 300 })
            {
                var textBox = new TextBox
                {
                    Multiline = true,
                    AcceptsReturn = true,
                    ScrollBars = ScrollBars.Both,
                    Dock = DockStyle.Fill,
                    Lines = value as string[] ?? Convert.ToString(value).Split('\r')
                };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                form.Controls.AddRange(new Control[] { textBox, ok, cancel });
                form.CancelButton = cancel;

                if (service.ShowDialog(form) == DialogResult.OK)
                    return textBox.Lines;
            }
            return value;
        }
    }
}
