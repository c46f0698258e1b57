/*
 * Reads the user's font name and size from the options store, under a fixed sub-key of the user
 * root. Defaults are used when a value is absent. Each property read goes through OptionKey, which
 * fetches that sub-key anew on every access.
 */
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Core;

namespace Lorvolin.GMProgrammer.GMCommon
{
    public static class GMCFCFontOptionAccess
    {
        public const string SUBKEY = "{43AE06BC-C226-4D9E-B428-430794D7E20E}";
        public const string FONT = "Font";
        public const string FONTSIZE = "FontSize";

        public static string Font
        {
            get
            {
                // HasValue also checks the type, so a value stored as another type yields the
                // generic sans-serif default.
                if (OptionKey.HasValue(FONT, typeof(string)))
                    return (string)OptionKey[FONT];
                else
                    return System.Drawing.FontFamily.GenericSansSerif.Name;
            }
        }

        public static float FontSize
        {
            get
            {
                if (OptionKey.HasValue(FONTSIZE, typeof(float)))
                    return (float)OptionKey[FONTSIZE];
                else
                    return 8.25f;
            }
        }

        /// <summary>
        /// 如果在选项中存有该设置信息则优先采用
        /// </summary>
        private static IOptionKey OptionKey
        {
            get
            {
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(SUBKEY);
            }

        }
    }
}
