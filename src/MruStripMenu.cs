/*
 * The recent-files list of a program's File menu, shown as entries in the drop-down of a
 * ToolStripMenuItem, newest first. The entries are loaded through an IMruMenuProvider when the
 * menu is created and saved through it when the program calls SaveFiles.
 */
using System;
using System.Windows.Forms;

namespace brireTor
{
    public class MruStripMenu
    {
        private readonly ToolStripMenuItem _recentFileMenuItem;
        private readonly Action<string> _clickedHandler;
        private readonly IMruMenuProvider _provider;
        // AppSettingsMenuProvider keeps up to 16 entries; its Load sets the value in use.
        private int _maxEntries = 16;

        public MruStripMenu(ToolStripMenuItem recentFileMenuItem, Action<string> clickedHandler, IMruMenuProvider provider, string registryKeyName)
        {
            _recentFileMenuItem = recentFileMenuItem;
            _clickedHandler = clickedHandler;
            _provider = provider;
            RegistryKeyName = registryKeyName;

            foreach (string filename in _provider.Load(this))
            {
                AddFile(filename);
            }
        }

        /// <summary>
        /// Prefix of the names under which the provider keeps the entries (RegistryKeyName + 1 for
        /// the newest).
        /// </summary>
        public string RegistryKeyName { get; set; }

        public ToolStripItemCollection MenuItems => _recentFileMenuItem.DropDownItems;
        public int StartIndex => 0;
        public int EndIndex => MenuItems.Count;

        /// <summary>
        /// The most entries kept; lowering it drops the oldest ones.
        /// </summary>
        public int MaxEntries
        {
            get { return _maxEntries; }
            set
            {
                _maxEntries = value;
                while (EndIndex - StartIndex > _maxEntries)
                {
                    MenuItems.RemoveAt(EndIndex - 1);
                }
            }
        }

        /// <summary>
        /// Puts the file on top, moving it up when it is already listed.
        /// </summary>
        public void AddFile(string filename)
        {
            for (int i = StartIndex; i < EndIndex; i++)
            {
                if (((MruMenuItem)MenuItems[i]).Filename == filename)
                {
                    MenuItems.RemoveAt(i);
                    break;
                }
            }
            MenuItems.Insert(StartIndex, new MruMenuItem(filename, _clickedHandler));
            MaxEntries = _maxEntries;
        }

        public void SaveFiles()
        {
            _provider.Save(this);
        }

        public class MruMenuItem : ToolStripMenuItem
        {
            public MruMenuItem(string filename, Action<string> clickedHandler)
                : base(filename)
            {
                Filename = filename;
                Click += (sender, e) => clickedHandler(Filename);
            }

            public string Filename { get; private set; }
        }
    }
}
