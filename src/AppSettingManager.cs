/*
 * Keeps a writable XML copy of application-scoped settings in the per-machine isolated storage of
 * the assembly, because those settings cannot be changed at run time otherwise. A single shared
 * instance is obtained through GetInstance, and its Settings collection must be assigned before
 * InitAppSettingManager runs. Initialization scans Settings for application-scoped entries and
 * creates the storage file if needed. It then adds or refreshes one setting element per entry,
 * each holding a default and an actual value. The getters, setter and reset method then reload,
 * change and fully rewrite that one file on every call, so no parsed document is kept in memory
 * between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;


namespace brireTor
{
    public class AppSettingManager
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards, so every caller shares the
        /// same Settings and AppStorageFile values.
        /// </summary>
        private static AppSettingManager _instance;
        /// <summary>
        /// Name of the mirror file inside isolated storage; InitAppSettingManager fills in
        /// AppStorageFile.xml when it is null or empty.
        /// </summary>
        public string AppStorageFile { get; set; }

        public static AppSettingManager GetInstance() // singleton constructor
        {
            if (_instance == null)
            {
                _instance = new AppSettingManager();
            }
            return _instance;
        }
        
        /// <summary>
        /// Source of the setting names, types and defaults; it must be assigned before
        /// InitAppSettingManager or ResetApplicationSettingActualToDefault is called.
        /// </summary>
        public SettingsPropertyCollection Settings;

        /// <summary>
        /// write any attributes having application scope into a mirror file implemented as an XML document in Isolated Storage
        /// </summary>
        public void InitAppSettingManager()
        {
            // Without the settings collection there is nothing to mirror, so initialization
            // refuses to continue.
            if (Settings == null)
            {
                throw new ArgumentNullException("Settings", "You must set AppSettingManager.Settings =  the calling assebly's Properties.Setting.Default.Properties");
            }

            if (String.IsNullOrEmpty(AppStorageFile))
            {
                AppStorageFile = "AppStorageFile.xml";
            }

            // get a list of Settings that are App scoped
            List<SettingCopy> appScopedSettings = new List<SettingCopy>();
            foreach (SettingsProperty prop in Settings)
            {
                SettingsAttributeDictionary attrs = prop.Attributes;
                foreach (DictionaryEntry attr in attrs)
                {
                    // The check compares exact types, so an attribute of a derived type does not
                    // mark the setting as application-scoped.
                    if (attr.Value.GetType() == typeof(ApplicationScopedSettingAttribute))
                    {
                        SettingCopy s = new SettingCopy()
                        {
                            PName = prop.Name,
                            PType = prop.PropertyType,
                            DefaultValue = prop.DefaultValue
                        };
                        appScopedSettings.Add(s);
                    }
                }
            }

            // With no application-scoped settings, the method returns before the storage file is
            // created or changed.
            if (appScopedSettings.Count == 0)
            {
                return;
            }

            // we have app scoped settings, make sure that the existance of the Setting Mirror file in Isolated Storage
            
            {
                // The first run writes an empty settings root with Create, so the later load and
                // the Truncate save both find an existing file.
                if (!Exists(AppStorageFile))
                {
                    XDocument xNewDoc = new XDocument(
                        new XDeclaration("1.0", "UTF-8", "true"), new XComment("Writable mirror of Application Setting in Isolated Storage"), 
                        new XElement("settings"));
                   
                    SaveXmlFileInStorage(AppStorageFile, xNewDoc, FileMode.Create);
                }
                {
                    // This load cannot return null, because the file was either found or has just
                    // been created.
                    XDocument xdoc = GetXmlFileFromIsolateStorage(AppStorageFile); // always exists

                    // create a xelement for each app scoped setting if it does not already exist
                    foreach (SettingCopy s in appScopedSettings)
                    {
                        string setting_xpath = "settings/setting[@name='" + s.PName + "']";

                        // SingleOrDefault yields null when the setting is new and throws when the
                        // file holds two elements with that name.
                        XElement xSetting = xdoc.XPathSelectElements(setting_xpath).SingleOrDefault();

                        // add an element for each new setting
                        if (xSetting == null)
                        {
                            // A new entry starts with actual equal to default; for example, a
                            // setting whose default is 10 is stored with default 10 and actual 10.
                            XElement xchild = new XElement("setting",
                                new XAttribute("name",  s.PName ),
                                new XAttribute("type", s.PType.ToString() ),
                                new XElement("default", s.DefaultValue),
                                new XElement("actual", s.DefaultValue)); // set actual to default on init

                            string parent_xpath = "settings";
                            XElement xparent = xdoc.XPathSelectElements(parent_xpath).SingleOrDefault();

                            xparent.Add(xchild);
                        }
                        // since the app base value could have been updated
                        //   change the default element and the actual
                        else
                        {
                            // If a stored setting has no default element, it is left untouched.
                            XElement xdefault = xSetting.XPathSelectElements("default").SingleOrDefault();
                            if (xdefault != null)
                            {
                                // Both values are rewritten only when the base default has
                                // changed, so a user's changed actual value survives a restart
                                // otherwise; for example, a stored default of 10 against a new
                                // default of 12 sets default and actual to 12.
                                if (xdefault.Value != s.DefaultValue.ToString())
                                {
                                    xdefault.Value = s.DefaultValue.ToString();
                                    // overwrite actual with default
                                    XElement xactual = xSetting.XPathSelectElements("actual").Single();
                                    xactual.Value = s.DefaultValue.ToString();
                                }
                            }
                        }

                    }

                    // save the new xml
                    SaveXmlFileInStorage(AppStorageFile, xdoc, System.IO.FileMode.Truncate);
                }
            }
        }
        
        public string GetApplicationSettingActual(string name)
        {
            // The name is placed inside the XPath literal and selects the actual element of the
            // matching setting.
            string xpath = String.Format("settings/setting[@name='{0}']/actual", name);
            return GetApplicationSetting(xpath);
        }

        public string GetApplicationSettingDefault(string name)
        {
            string xpath = String.Format("settings/setting[@name='{0}']/default", name);
            return GetApplicationSetting(xpath);
        }

        /// <summary>
        /// Loads the mirror file on every call and returns the text of the one element the XPath
        /// matches.
        /// </summary>
        private string GetApplicationSetting(string xpath)
        {
            XDocument xdoc = GetXmlFileFromIsolateStorage(this.AppStorageFile);

            // A missing file triggers initialization followed by a second load.
            if (xdoc == null)
            {
                this.InitAppSettingManager();
                xdoc = GetXmlFileFromIsolateStorage(AppStorageFile);
            }

            // Single throws when the setting is absent from the file or appears more than once.
            return xdoc.XPathSelectElements(xpath).Single().Value;
        }

        /// <summary>
        /// Changes only the actual value and then overwrites the whole file; the setting must
        /// already exist in the file, or Single throws.
        /// </summary>
        public void SetApplicattionSettingActual(string appSettingName, string value)
        {
            // set the actual
            XDocument xdoc = GetXmlFileFromIsolateStorage(AppStorageFile);
            string actual_xpath = string.Format("settings/setting[@name='{0}']/actual", appSettingName);
            XElement xactual = xdoc.XPathSelectElements(actual_xpath).Single();
            xactual.Value =  value;
            SaveXmlFileInStorage(AppStorageFile, xdoc, FileMode.Truncate);
        }

        public string ResetApplicationSettingActualToDefault(string appSettingName)
        {
            // set the actual
            XDocument xdoc = GetXmlFileFromIsolateStorage(AppStorageFile);
            string default_xpath = string.Format("settings/setting[@name='{0}']/default", appSettingName);
            // The new default is read from the Settings collection, not from the file, so it
            // reflects the values currently compiled into the assembly.
            string defaultValue = Settings[appSettingName].DefaultValue.ToString();
            XElement xdefault = xdoc.XPathSelectElements(default_xpath).Single();
           
            string actual_xpath = string.Format("settings/setting[@name='{0}']/actual", appSettingName);
            XElement xactual = xdoc.XPathSelectElements(actual_xpath).Single();
            
            xdefault.Value = defaultValue;
            xactual.Value = defaultValue;
            SaveXmlFileInStorage(AppStorageFile, xdoc, FileMode.Truncate);
            // Returns the value that now applies, which equals the current default.
            return xactual.Value;
        }

        public bool Exists(string isolatedfilename)
        {
            // The store belongs to this assembly and the machine, so all users of the machine
            // share one mirror file.
            using (var isoStore = IsolatedStorageFile.GetMachineStoreForAssembly())
            {
                // The name is used as a search pattern, and any match counts as existing.
                string[] filenames = isoStore.GetFileNames(isolatedfilename);

                return filenames.Length != 0;
            }
        }

        private XDocument GetXmlFileFromIsolateStorage(string filename)
        {
            // Null tells the caller that the file is absent; GetApplicationSetting relies on it to
            // start initialization.
            if (!Exists(filename)) { return null; }
            using (IsolatedStorageFile isoStorage = IsolatedStorageFile.GetMachineStoreForAssembly())
            using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(AppStorageFile, System.IO.FileMode.Open, isoStorage))
            {
                StreamReader reader = new StreamReader(isoStream);
                return XDocument.Load(reader);
            }
        }

        /// <summary>
        /// Callers pass Create for the first write and Truncate to replace an existing file
        /// completely; Truncate needs the file to exist already.
        /// </summary>
        private void SaveXmlFileInStorage(string filename, XDocument xdoc, FileMode mode)
        {
            using (IsolatedStorageFile isoStorage = IsolatedStorageFile.GetMachineStoreForAssembly())
            using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(filename, mode, isoStorage))
            {
                StreamWriter writer = new StreamWriter(isoStream);
                xdoc.Save(writer);
            }
        }
    }
}
