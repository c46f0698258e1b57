/*
 * Stores a SoftMotion version string under a fixed subkey of the user option root. Reads only open
 * the subkey and return null when the subkey, the string value or a parseable version is missing.
 * Writes create the subkey if needed, while passing null deletes the stored value instead.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Options;
using static _3S.ElreVia.Core.SystemInstances;

namespace Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor
{
    internal static class OptionHelper
    {
        private static readonly string SUBKEY = "{ADFBE88D-1C5C-459C-A64E-48BAB890FAA0}";

        private static readonly string VERSIONKEY= "SoftMotionVersion";

        public static System.Version GetSoftMotionVersion()
        {
            var key = GetProjectOptionKey();
            if (key == null)
                return null;

            if (!key.HasValue(VERSIONKEY, typeof(string)))
                return null;

            // Version.TryParse needs at least major.minor: "1.2" parses, while "1" or any
            // non-numeric text yields null.
            var result = System.Version.TryParse((string)key[VERSIONKEY], out var version);
            if (result)
                return version;

            return null;
        }

        public static void SetSoftMotionVersion(System.Version v)
        {
            // The null path only opens an existing key, so clearing never creates an empty subkey.
            if (v == null)
            {
                // ‚Æ‚è‚ ‚¦‚¸VersionŽæ‚ê‚é‚È‚çÁ‚¹‚½‚Ù‚¤‚ª’u‚¢‚Ä‚¨‚¯‚é‚©‚Ü‚¾ãˆÊŒÝŠ·‚Ì‚½‚ß‚ÉŽc‚·iPSA157583j
                var key = GetProjectOptionKey();
                if (key == null)
                    return;

                if (!key.HasValue(VERSIONKEY, typeof(string)))
                    return;

                key.DeleteValue(VERSIONKEY);
                return;
            }

            var option = CreateProjectOptionKey();
            // ToString writes only the components that are defined, so new Version(3,5,1) is
            // stored as "3.5.1" and reads back equal.
            option[VERSIONKEY] = v.ToString();
        }

        private static IOptionKey GetProjectOptionKey()
        {
            return OptionStorage.GetRootKey(OptionRoot.User).OpenSubKey(SUBKEY);
        }

        private static IOptionKey CreateProjectOptionKey()
        {
            return OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(SUBKEY);
        }

    }
}
