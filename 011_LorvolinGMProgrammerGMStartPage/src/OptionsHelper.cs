using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Options;

namespace Lorvolin.GMProgrammer.GMStartPage
{
    /// <summary>
    /// The start page's user options: what the environment shows at startup and whether the start
    /// page closes once a project is loaded.
    /// </summary>
    internal static class OptionsHelper
    {
        /// <summary>
        /// Options of the start page live under this subkey of the user root.
        /// </summary>
        private static readonly string STARTPAGESUBKEY = "{86B061D8-A4F4-4e58-9177-16ED9001C9AB}";
        private static readonly string ATSTARTUP = "AtStartup";
        private static readonly string CLOSESTARTPAGEAFTERPROJECTLOAD = "CloseStartPageAfterProjectLoad";

        public static StartPageViewHelper.AtStartup2 AtStartup
        {
            get
            {
                // A missing value, or one that is not an int, means the start page is shown.
                if (StartPageOptionKey.HasValue(ATSTARTUP, typeof(int)))
                {
                    return (StartPageViewHelper.AtStartup2)(int)StartPageOptionKey[ATSTARTUP];
                }
                return StartPageViewHelper.AtStartup2.ShowStartPage;
            }
            set
            {
                StartPageOptionKey[ATSTARTUP] = (int)value;
            }
        }

        public static bool CloseStartPageAfterProjectLoad
        {
            get
            {
                // A missing value, or one that is not a bool, means the start page closes after a
                // project is loaded.
                return !StartPageOptionKey.HasValue(CLOSESTARTPAGEAFTERPROJECTLOAD, typeof(bool))
                       || (bool)StartPageOptionKey[CLOSESTARTPAGEAFTERPROJECTLOAD];
            }
            set
            {
                StartPageOptionKey[CLOSESTARTPAGEAFTERPROJECTLOAD] = value;
            }
        }

        private static IOptionKey StartPageOptionKey
        {
            get
            {
                // The key is looked up anew on every access, always in the user root.
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(STARTPAGESUBKEY);
            }
        }
    }
}
