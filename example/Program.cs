/*
 * A short example of the library in use, as the designer uses it: a File menu whose opened files
 * are listed again, on the next start too, by a recent-files menu kept in the program's
 * application settings, and a property grid over one form field of the PDF component's stand-in.
 */
using Amyuni.PDFCreator;
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace brireTor.Example
{
    /// <summary>
    /// The program's application-scoped settings, which AppSettingManager keeps writable; the
    /// recent-files menu keeps its entries in File1 to File16.
    /// </summary>
    public class ExampleSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Read through the base class's indexer, which gives the DefaultSettingValue text
        /// converted to int until another value is stored, so the value starts at 4.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("4")] public int MaxMru => (int)this["MaxMru"];
        /// <summary>
        /// All sixteen File entries default to empty; sixteen is also the most entries a
        /// MruStripMenu keeps before its provider's Load lowers that number.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File1 => (string)this["File1"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File2 => (string)this["File2"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File3 => (string)this["File3"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File4 => (string)this["File4"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File5 => (string)this["File5"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File6 => (string)this["File6"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File7 => (string)this["File7"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File8 => (string)this["File8"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File9 => (string)this["File9"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File10 => (string)this["File10"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File11 => (string)this["File11"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File12 => (string)this["File12"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File13 => (string)this["File13"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File14 => (string)this["File14"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File15 => (string)this["File15"];
        [ApplicationScopedSetting, DefaultSettingValue("")] public string File16 => (string)this["File16"];
    }

    /// <summary>
    /// A File menu whose recent-files list survives restarts, above a property grid over one form
    /// field of a PDF document.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Kept in a field because OpenFile adds to it and FormClosing saves it after the
        /// constructor returns.
        /// </summary>
        private readonly MruStripMenu _mruMenu;

        /// <summary>
        /// The manager must already be initialized, because creating the MruStripMenu below loads
        /// the saved entries through it at once.
        /// </summary>
        public MainForm(AppSettingManager settingManager)
        {
            Text = "brireTor example";
            Size = new Size(480, 600);

            // Starts with an empty drop-down, which the MruStripMenu fills with one item per
            // remembered file.
            var recentFiles = new ToolStripMenuItem("Recent files");
            var open = new ToolStripMenuItem("Open...", null, (sender, e) => OpenFile());
            var menu = new MenuStrip();
            menu.Items.Add(new ToolStripMenuItem("File", null, open, recentFiles));
            // A click on a recent entry only puts its file name in the window title; "File" is the
            // prefix of the setting names File1 to File16.
            _mruMenu = new MruStripMenu(recentFiles, filename => Text = filename, new AppSettingsMenuProvider(settingManager), "File");
            // Files opened during the run are written back only by this save, once per run.
            FormClosing += (sender, e) => _mruMenu.SaveFiles();

            // The field's Font attribute gets no value, so the grid shows this DefaultFont, as
            // IacTests checks: 10 points, weight 400 so not bold, and neither italic nor
            // underlined.
            var document = new IacObject();
            document.SetAttribute("DefaultFont", IacAttributeType.iaValue, "Arial,10,400,0,0,");
            // The constructor adds the field's ObjectType attribute, holding iaotForm.
            var field = new IacObject(document, IacObjectType.iaotForm);
            // Stored as a Win32 colour integer; Navy is red 0, green 0, blue 128, which packs to
            // 128 << 16 = 8388608.
            field.SetAttribute("BorderColor", IacAttributeType.iaColor, ColorTranslator.ToWin32(Color.Navy));
            field.AddAttribute("Font", IacAttributeType.iaFont);
            // Lines are separated by "\r", so the grid shows the text as a MultiLineString with
            // the multi-line editor.
            field.SetAttribute("Values", IacAttributeType.iaValue, "Yes\rNo");
            field.SetAttribute("MaxLength", IacAttributeType.iaLong, 20);

            // The bag's property list comes from the field's attributes, plus entries such as the
            // coordinates.
            var bag = new IacPropertyBag { SelectedObject = field };
            bag.Properties.AddRange(field.GetPropertySpecs());
            // The coordinates are not attributes of the stand-in's field, so they stay empty.
            bag.GetValue += (sender, e) =>
            {
                // Attribute returns null for a name the field doesn't have, which leaves e.Value
                // null.
                IacAttribute attribute = field.Attribute(e.Property.Name);
                if (attribute != null)
                    e.Value = IacConverter.ConvertForGrid(field, attribute);
            };
            // ConvertFromGrid turns the grid's value back into the stored form, such as a Font
            // into its comma-separated text; a value for a missing attribute is dropped.
            bag.SetValue += (sender, e) =>
            {
                IacAttribute attribute = field.Attribute(e.Property.Name);
                if (attribute != null)
                    attribute.Value = IacConverter.ConvertFromGrid(e);
            };

            // Added before the menu so that docking places the menu at the top first and the
            // filled grid takes only the space below it.
            Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = bag });
            Controls.Add(menu);
            // Makes the strip the form's main menu for keyboard access.
            MainMenuStrip = menu;
        }

        /// <summary>
        /// Only records the chosen name in the recent list; the file itself is not read here.
        /// </summary>
        private void OpenFile()
        {
            using (var dialog = new OpenFileDialog { Filter = "PDF forms (*.pdf)|*.pdf|All files (*.*)|*.*" })
            {
                // A cancelled dialog leaves the list as it is; a name already listed moves to the
                // top.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _mruMenu.AddFile(dialog.FileName);
            }
        }

        /// <summary>
        /// Windows Forms and the common file dialog need a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Settings must be assigned before InitAppSettingManager, which throws
            // ArgumentNullException without them, and both must happen before the form loads the
            // recent files.
            AppSettingManager settingManager = AppSettingManager.GetInstance();
            // The Properties of an ExampleSettings instance describe its attributed properties,
            // including their defaults.
            settingManager.Settings = new ExampleSettings().Properties;
            settingManager.InitAppSettingManager();

            // Must run before any control is created for the visual styles to apply.
            Application.EnableVisualStyles();
            Application.Run(new MainForm(settingManager));
        }
    }
}
