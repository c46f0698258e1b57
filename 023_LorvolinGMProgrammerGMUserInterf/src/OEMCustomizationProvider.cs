/*
 * Answers host queries for customization settings keyed by section and key. GetValue returns a
 * setting's value, and HasValue says whether one is provided. A null or empty section selects the
 * top-level branding keys, while each named section accepts a small fixed set of keys. Both
 * methods repeat the same section and key tables, so a setting added in one must be mirrored in
 * the other to keep them agreeing. Compiler-version keys go through ShowCompilerVersion, which
 * accepts a single fixed version.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Resource = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;
using GMGuidDefine = Lorvolin.GMProgrammer.GMCommon.GMProgrammerGuidDefine;

namespace Lorvolin.GMProgrammer.GMUserInterface
{
    [TypeGuid("{5B614525-266A-415c-954F-7D9FE869F935}")]
    public class OEMCustomizationProvider : IOEMCustomizationProvider
    {
        /// <summary>
        /// Returns the value for a handled section and key, or null when the pair is not handled.
        /// The values are resource strings, flags, an integer, a path or a culture table, so
        /// callers must cast to the type they expect.
        /// </summary>
        public object GetValue(string stSection, string stKey)
        {
            if (string.IsNullOrEmpty(stSection))
            {
                // A null key matches no case and falls through to the final null.
                switch (stKey)
                {
                    case "Company":
                        return Resource.COMMON_COMPANY;
                    case "ProductName":
                        return Resource.COMMON_PRODUCT_NAME;
                    case "ProductPathComponent":
                        return Resource.COMMON_PRODUCT_PATH_COMPONENT;
                    case "Icon":
                        return Resource.Ico_GM;
                }
            }
            else
            {
                switch (stSection)
                {
                    case "Security":
                        switch (stKey)
                        {
                            case "DisableProjectFileIntegrity":
                                return true;
                        }
                        break;
                    case "FileCommands":
                        switch (stKey)
                        {
                            case "NewsPage":
                                // The path is built from the component manager's root folder
                                // joined with a forward slash.
                                return ComponentManager.Singleton.RootFolder + "/Common/pic/GM_Programmer_Start.bmp";
                            case "LossOfDataWarningBehavior2":
                                return 1;
                        }
                        break;
                    case "Frame":
                        switch (stKey)
                        {
                            case "I18NOptionControlUICultures":
                                // A new dictionary is built on every call, listing the English,
                                // Japanese and simplified-Chinese cultures with null values.
                                Dictionary<CultureInfo, string> cultures = new Dictionary<CultureInfo, string>()
                                {
                                    {new CultureInfo("en"), null},
                                    {new CultureInfo("ja"), null},
                                    {new CultureInfo("zh-CHS"), null}
                                };
                                return cultures;
                        }
                        break;
                    case "LoadAndSaveOptionControl":
                        switch (stKey)
                        {
                            case "DisableAtStartup":
                                return true;
                        }
                        break;
                    case "OnlineHelp":
                        switch (stKey)
                        {
                            case "DisableWebHelp":
                                return false;
                            case "ChmName":
                                // Puts the extension onto the bare name, producing GMP.chm.
                                return Path.ChangeExtension("GMP", ".chm");
                        }
                        break;
                    case "LanguageModelManager"://default hide deprecated PLC
                        // Calling Equals on the literal lets a null key pass here without
                        // throwing; the StartsWith check below needs a non-null key.
                        if ("CompilerVersionFilterEx".Equals(stKey))
                            return true;

                        // The prefix test ignores case, so a lower-case form of the prefix is
                        // accepted too.
                        if (stKey.StartsWith("ExtendedMapVersion:", StringComparison.InvariantCultureIgnoreCase))
                        {
                            const int versionStartIndex = 19;
                            string stVersion = stKey.Substring(versionStartIndex);
                            return ShowCompilerVersion(stVersion);
                        }
                        break;
                    case "TaskConfigObject":
                        switch (stKey)
                        {
                            case "ProhibitAutomaticTaskGeneration":
                                return true;
                        }
                        break;
                    case "PlcLogicObject":
                        switch (stKey)
                        {
                            case "LocalizedDisplayName":
                                return Resource.NAVIGATOR_TEXT_PLC_LOGIC;
                            case "AutomaticallyCreateApplicationObject":
                                return false;
                        }
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Reports whether a section and key pair is provided, using the same tables as GetValue
        /// plus a few extra checks. Unlike GetValue, only a null section selects the top-level
        /// keys, so an empty section goes to the section switch and matches nothing.
        /// </summary>
        public bool HasValue(string stSection, string stKey)
        {
            if (stSection == null)
            {
                switch (stKey)
                {
                    case "Company":
                    case "ProductName":
                    case "ProductPathComponent":
                    case "Icon":
                    case "NotificationCenterServerUrl":
                        return true;
                }
            }
            else
            {
                switch (stSection)
                {
                    case "Security":
                        switch (stKey)
                        {
                            case "DisableProjectFileIntegrity":
                                return true;
                        }
                        break;
                    case "FileCommands":
                        switch (stKey)
                        {
                            case "NewsPage":
                            case "LossOfDataWarningBehavior2":
                                return true;
                        }
                        break;
                    case "Frame":
                        // Option-editor keys are matched by suffix against the lower-cased
                        // blacklist entries, so the key's ending must be lower case to match. Once
                        // the prefix matches, only the loop decides, and the key switch below is
                        // skipped.
                        if (stKey.StartsWith("DisplayOptionEditor_"))
                        {
                            foreach (string optionName in GMGuidDefine.OPTIONBLACKLIST)
                            {
                                if (stKey.EndsWith(optionName.ToLowerInvariant()))
                                    return true;
                            }
                            break;
                        }
                        switch (stKey)
                        {
                            case "I18NOptionControlUICultures":
                                return true;
                        }
                        break;
                    case "LoadAndSaveOptionControl":
                        switch (stKey)
                        {
                            case "DisableAtStartup":
                                return true;
                        }
                        break;
                    case "OnlineHelp":
                        switch (stKey)
                        {
                            case "DisableWebHelp":
                            case "ChmName":
                                return true;
                        }
                        break;
                    case "LanguageModelManager"://default hide deprecated PLC
                        if ("CompilerVersionFilterEx".Equals(stKey))
                            return true;

                        if (stKey.StartsWith("ExtendedMapVersion:", StringComparison.InvariantCultureIgnoreCase))
                        {
                            const int versionStartIndex = 19;
                            string stVersion = stKey.Substring(versionStartIndex);
                            // A key counts as present only when its version parses and equals the
                            // supported one. For example, ExtendedMapVersion:3.5.21 gives false,
                            // because the missing revision makes the parsed Version unequal.
                            return ShowCompilerVersion(stVersion) != null;
                        }
                        break;
                    case "TaskConfigObject":
                        switch (stKey)
                        {
                            case "ProhibitAutomaticTaskGeneration":
                                return true;
                        }
                        break;
                    case "PlcLogicObject":
                        switch (stKey)
                        {
                            case "LocalizedDisplayName":
                            case "AutomaticallyCreateApplicationObject":
                                return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// only the supported compiler version
        /// </summary>
        private string ShowCompilerVersion(string stVersion)
        {
            // The supported version is kept as text and split into its numeric parts. The literal
            // has four parts, so all four indices exist.
            string[] args = "3.5.21.10".Split('.');
            Version matchVersion = new Version(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]));
            if (Version.TryParse(stVersion, out Version version) && version == matchVersion)
                return stVersion;

            return null;
        }
    }
}
