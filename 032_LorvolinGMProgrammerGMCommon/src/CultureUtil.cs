/*
 * Maps a CultureInfo to one of three language codes: "ja", "zh-CHS" or "en". GetLanguageName tries
 * IsJapanese first. It then accepts a "zh" culture only if its full name is in
 * GMProgrammerDefine.ZHCHSLIST. Null and every other culture fall back to "en".
 */
using System.Globalization;

namespace Lorvolin.GMProgrammer.GMCommon
{
    public class CultureUtil
    {
        /// <summary>
        /// 汉语界面
        /// </summary>
        public static bool IsChinese(CultureInfo ci)
        {
            // Prefix match, so "zh-TW" and "zh-CN" both count as Chinese here.
            if (ci.Name.StartsWith("zh"))
                return true;
            return false;
        }

        /// <summary>
        /// 日语界面
        /// </summary>
        public static string IsJapanese(CultureInfo ci)
        {
            if (ci.Name.StartsWith("ja"))
                return "ja";
            return string.Empty;
        }

        /// <summary>
        /// 获取语言
        /// </summary>
        /// <param name="ci">文化</param>
        /// <returns>语言</returns>
        public static string GetLanguageName(CultureInfo ci)
        {
            if (ci == null)
            {
                return "en";
            }
            else
            {
                string language = IsJapanese(ci);
                if (language != string.Empty)
                {
                    return language;
                }
                else
                {
                    // For example, "zh-TW" passes IsChinese but still yields "en" unless ZHCHSLIST
                    // holds that exact name.
                    if (IsChinese(ci))
                        foreach (string s in GMProgrammerDefine.ZHCHSLIST)
                            if (s.Equals(ci.Name)) return "zh-CHS";
                    return "en";
                }
            }


        }
    }
}
