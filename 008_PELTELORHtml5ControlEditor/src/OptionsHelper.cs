using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Options;

namespace PELTELOR.Html5ControlEditor
{
    /// <summary>
    /// The tool's user options, kept in the user option storage.
    /// </summary>
    public class OptionsHelper
    {
        private const string SUBKEY = "Html5ControlEditor";
        private const string RECENT_NEW_HTML5CONTROL_FOLDERS = "RecentNewHtml5ControlFolders";
        private const int MAX_RECENT_FOLDERS = 10;

        public static OptionsHelper Instance { get; } = new OptionsHelper();

        private IOptionKey Key
        {
            get { return SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(SUBKEY); }
        }

        public IEnumerable<string> RecentNewHtml5ControlFolders
        {
            get
            {
                IOptionKey key = Key;
                return key.HasValue(RECENT_NEW_HTML5CONTROL_FOLDERS, typeof(string[])) ? (string[])key[RECENT_NEW_HTML5CONTROL_FOLDERS] : new string[0];
            }
        }

        /// <summary>
        /// Puts the folder first and drops an older entry of it, keeping at most ten folders.
        /// </summary>
        public void AddNewRecentHtml5ControlFolder(string stFolder)
        {
            var folders = RecentNewHtml5ControlFolders.Where(f => f != stFolder).Take(MAX_RECENT_FOLDERS - 1).ToList();
            folders.Insert(0, stFolder);
            Key[RECENT_NEW_HTML5CONTROL_FOLDERS] = folders.ToArray();
        }
    }
}
