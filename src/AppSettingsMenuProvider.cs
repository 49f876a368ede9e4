/*
 * Keeps a most-recently-used file menu in the application settings. Load reads the entry count
 * from "MaxMru" and then the filenames stored under the menu's key name plus a slot number. Save
 * writes the count and filenames back.
 */
using System.Collections.Generic;

namespace brireTor
{
    public class AppSettingsMenuProvider : IMruMenuProvider
    {
        private AppSettingManager _appSettingManager;

        public AppSettingsMenuProvider(AppSettingManager appSettingManager)
        {
            this._appSettingManager = appSettingManager;
        }

        public IList<string> Load(brireTor.MruStripMenu menu)
        {
            // int.Parse throws if the MaxMru value is not a valid integer, and it does so before
            // any entry is read.
            menu.MaxEntries = int.Parse(this._appSettingManager.GetApplicationSettingActual("MaxMru"));

            IList<string> files = new List<string>();

            // Walks from the highest slot down to 1, so with MaxEntries 4 the list holds slots 4,
            // 3, 2, 1 in that order. Empty slots are skipped rather than kept as gaps.
            for (int i = menu.MaxEntries; i > 0; i--)
            {
                string strRegValue = this._appSettingManager.GetApplicationSettingActual(menu.RegistryKeyName + i.ToString());

                if (!string.IsNullOrEmpty(strRegValue))
                {
                    files.Add(strRegValue);
                }
            }

            return files;
        }

        public void Save(brireTor.MruStripMenu menu)
        {
            this._appSettingManager.SetApplicattionSettingActual("MaxMru", menu.MaxEntries.ToString());
            
            int num = 1;
            // Menu items from StartIndex up to but not including EndIndex go to slots numbered
            // from 1.
            for (int i = menu.StartIndex; i < menu.EndIndex; i++)
            {
                this._appSettingManager.SetApplicattionSettingActual(menu.RegistryKeyName + num.ToString(), ((MruStripMenu.MruMenuItem)menu.MenuItems[i]).Filename);
                num++;
            }
            // Blanks every remaining slot through 16, so values left from a longer list are not
            // read back. Load skips these empty values.
            while (num <= 16)
            {
                this._appSettingManager.SetApplicattionSettingActual(menu.RegistryKeyName + num.ToString(), "");
                num++;
            }
        }
    }
}
