/*
 * Checks AppSettingManager against settings built in code: reading, changing and resetting
 * application-scoped values, how a repeated InitAppSettingManager treats a changed default, and a
 * recent-files list kept in File1 to File16 through AppSettingsMenuProvider. Manager assigns both
 * the settings and a new file name to the manager from GetInstance each time, so each test starts
 * from a file that doesn't exist yet.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace brireTor.Tests
{
    public class AppSettingTests
    {
        /// <summary>
        /// The scope attribute is stored under its own type.
        /// </summary>
        private static SettingsProperty Setting(string name, string defaultValue, Attribute scope)
        {
            var property = new SettingsProperty(name) { PropertyType = typeof(string), DefaultValue = defaultValue };
            property.Attributes.Add(scope.GetType(), scope);
            return property;
        }

        private static SettingsProperty AppSetting(string name, string defaultValue)
        {
            return Setting(name, defaultValue, new ApplicationScopedSettingAttribute());
        }

        private static AppSettingManager Manager(SettingsPropertyCollection settings)
        {
            AppSettingManager manager = AppSettingManager.GetInstance();
            manager.Settings = settings;
            // A new random name means no values stored by an earlier test are read back.
            manager.AppStorageFile = Guid.NewGuid().ToString("N") + ".xml";
            return manager;
        }

        [Fact]
        public void ApplicationSettingsAreMirroredChangedAndReset()
        {
            // Theme is user-scoped, so the manager refuses it below.
            var settings = new SettingsPropertyCollection
            {
                AppSetting("Zoom", "10"),
                Setting("Theme", "dark", new UserScopedSettingAttribute())
            };
            AppSettingManager manager = Manager(settings);

            // The first read finds no mirror file and initializes it.
            Assert.Equal("10", manager.GetApplicationSettingActual("Zoom"));
            Assert.True(manager.Exists(manager.AppStorageFile));
            Assert.Throws<InvalidOperationException>(() => manager.GetApplicationSettingActual("Theme"));

            manager.SetApplicattionSettingActual("Zoom", "15");
            Assert.Equal("15", manager.GetApplicationSettingActual("Zoom"));
            // Changing the actual value leaves the declared default as it was.
            Assert.Equal("10", manager.GetApplicationSettingDefault("Zoom"));

            // Reset hands back the default it restored.
            Assert.Equal("10", manager.ResetApplicationSettingActualToDefault("Zoom"));
            Assert.Equal("10", manager.GetApplicationSettingActual("Zoom"));
        }

        [Fact]
        public void InitOverwritesActualOnlyWhenTheDefaultChanged()
        {
            var settings = new SettingsPropertyCollection { AppSetting("Zoom", "10"), AppSetting("Width", "5") };
            AppSettingManager manager = Manager(settings);
            manager.InitAppSettingManager();
            manager.SetApplicattionSettingActual("Zoom", "15");
            manager.SetApplicattionSettingActual("Width", "7");

            // Zoom's default moves from 10 to 12 while Width's stays 5, so the next Init replaces
            // Zoom's 15 with 12 and keeps Width's 7.
            settings["Zoom"].DefaultValue = "12";
            manager.InitAppSettingManager();

            Assert.Equal("12", manager.GetApplicationSettingActual("Zoom"));
            Assert.Equal("12", manager.GetApplicationSettingDefault("Zoom"));
            Assert.Equal("7", manager.GetApplicationSettingActual("Width"));
        }

        [Fact]
        public void InitWithoutSettingsThrows()
        {
            // Without settings Init throws ArgumentNullException.
            AppSettingManager manager = Manager(null);
            Assert.Throws<ArgumentNullException>(() => manager.InitAppSettingManager());
        }

        [Fact]
        public void RecentFilesAreKeptInTheSettings()
        {
            // MaxMru 4 limits the menu to four entries, kept in File1 to File16.
            var settings = new SettingsPropertyCollection { AppSetting("MaxMru", "4") };
            for (int i = 1; i <= 16; i++)
            {
                settings.Add(AppSetting("File" + i, ""));
            }
            var provider = new AppSettingsMenuProvider(Manager(settings));

            // a to e give e, d, c, b (a falls off at four); adding c again moves it up: c, e, d,
            // b.
            var menu = new MruStripMenu(new ToolStripMenuItem("Recent"), filename => { }, provider, "File");
            foreach (string filename in new[] { "a.pdf", "b.pdf", "c.pdf", "d.pdf", "e.pdf", "c.pdf" })
            {
                menu.AddFile(filename);
            }
            menu.SaveFiles();

            string clicked = null;
            // A second menu over the same provider loads the saved entries back in the same order.
            var again = new MruStripMenu(new ToolStripMenuItem("Recent"), filename => clicked = filename, provider, "File");
            Assert.Equal(new[] { "c.pdf", "e.pdf", "d.pdf", "b.pdf" }, again.MenuItems.Cast<MruStripMenu.MruMenuItem>().Select(item => item.Filename));

            // The second entry's click passes its own file name to the handler.
            again.MenuItems[1].PerformClick();
            Assert.Equal("e.pdf", clicked);
        }
    }
}
