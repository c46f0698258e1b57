/*
 * Exposes stored option values for the programmer as typed static properties, reading and writing
 * them through the option storage service. Each value lives under a fixed subkey of one of three
 * roots. Download timing uses the project root, the update-check marker uses the machine root, and
 * everything else uses the user root. Dialog sizes and locations are stored as string-to-int
 * dictionaries and turned into Size or Point on read. Those getters cast and index with no
 * fallback, so the matching Has methods let callers test for a stored value first. Feature flags
 * and download timing fall back to defaults when nothing is stored.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;

namespace Lorvolin.GMProgrammer.GMCommon
{
    public static class GMOptionsHelper
    {
        /// <summary>
        /// Subkey names that group the options; each one is opened from its root by the option-key
        /// properties further down.
        /// </summary>
        private static readonly string AUTODECLARESUBKEY = "{24F0D403-55B9-41af-A07F-8C46BDAEEF8E}";
        private static readonly string ILSUBKEY = "{290A2CC1-D3C0-4932-AA7B-E33E0DEC7058}";
        private static readonly string DOWNLOADSUBKEY = "{FE9F63D4-9E34-43ce-9322-D46747A00F33}";
        private static readonly string FUNCTIONGUIDSUBKEY = "{F6B609BE-8234-46F6-9274-DEE59352681A}";
        private static readonly string APPENDDEVICESUBKEY = "{893AE1B2-5BF3-40F8-8D63-269992C54FEC}";
        private static readonly string ETHERCATMOTORLIMITSUBKEY = "{7E7007BE-7020-4052-9087-E99E0886333A}";
        private static readonly string VERSIONSUBKEY = "{166D8CDA-C9EA-458C-B462-CF676C0C4F28}";
        private static readonly string CHECKUPDATEONLOADSUBKEY = "{9EC2F79B-CAC6-4173-ABE3-6837F53B54DD}";

        /// <summary>
        /// Value name whose stored string decides whether all updates are checked on load.
        /// </summary>
        private static readonly string LASTCHECKEDPROFILENAME = "LastCheckedProfileName";

        /// <summary>
        /// Value names inside the subkeys; the size and location entries each hold a dictionary
        /// rather than a single number.
        /// </summary>
        private static readonly string ENABLEAUTODECLARE = "EnableAutoDeclare";
        private static readonly string ENABLELEGACYAUTODECLARE = "EnableLegacyAutoDeclare";
        private static readonly string ENABLEIL = "EnableIL";
        private static readonly string SOURCEDOWNLOADTIMING = "SourceDownloadTiming";
        private static readonly string SOURCEDOWNLOADTIMING2 = "SourceDownloadTiming2";
        private static readonly string DIALOGSIZE = "FBDialogSize";
        private static readonly string OPRANDOPENED = "FBDialogOperand";
        private static readonly string PANEL1SIZE = "FBDialogPanel1Size";
        private static readonly string PANEL2SIZE = "FBDialogPanel2Size";
        private static readonly string LOCATION = "FBDialogLocation";
        private static readonly string FUNCTIONBLOCKHEIGHT = "FBDialogFunctionBlockHeight";
        private static readonly string ETHERCATMOTORLIMIT = "etherCatMotorLimit";
        private static readonly string APPENDDEVICEDIALOGSIZE = "AppendDeviceDialogSize";
        private static readonly string APPENDDEVICEPANELSIZE = "AppendDeviceDialogPanelSize";
        private static readonly string APPENDDEVICELOCATION = "AppendDeviceDialogLocation";

        /// <summary>
        /// Computed once, when the class is first used: the component root folder with every "\GMP"
        /// occurrence removed, joined with "Verup". For example, "C:\App\GMP" gives "C:\App\Verup".
        /// The same string serves as the stored value's name and as the default path.
        /// </summary>
        private static readonly string VERSIONUPPATH = System.IO.Path.Combine(ComponentManager.Singleton.RootFolder.Replace("\\GMP", string.Empty), "Verup");

        /// <summary>
        /// Each dictionary is shared by one getter and setter pair. A getter replaces the field
        /// with the dictionary read from storage. The setter overwrites its entries and writes that
        /// same object back, so a set made before any get starts from the initial empty dictionary.
        /// </summary>
        private static Dictionary<string, int> fbDialogSize = new Dictionary<string, int>();
        private static Dictionary<string, int> fbDialogPanel1Size = new Dictionary<string, int>();
        private static Dictionary<string, int> fbDialogPanel2Size = new Dictionary<string, int>();
        private static Dictionary<string, int> fbDialogLocation = new Dictionary<string, int>();

        /// <summary>
        /// Same getter and setter sharing as above, for the append-device dialog.
        /// </summary>
        private static Dictionary<string, int> appenddeviceDialogSize = new Dictionary<string, int>();
        private static Dictionary<string, int> appenddeviceDialogPanelSize = new Dictionary<string, int>();
        private static Dictionary<string, int> appenddeviceDialogLocation = new Dictionary<string, int>();

        /// <summary>
        /// Hold the last values read by their getters; the setters write straight to storage and
        /// leave these fields unchanged.
        /// </summary>
        private static int fbDialogFunctionBlockHeight;

        private static uint etherCatMotorLimit;

        public static System.Drawing.Size FBDialogSize
        {
            get
            {
                // Requires a stored dictionary with "width" and "height" keys, since the cast and
                // indexers have no fallback; HasDialogSize lets callers check first.
                fbDialogSize = (Dictionary<string, int>)FunctionGuidanceOptionKey[DIALOGSIZE];
                return new System.Drawing.Size(fbDialogSize["width"], fbDialogSize["height"]);
            }
            set
            {
                // Writes into the dictionary the getter last loaded (or the initial empty one),
                // then stores it back so both entries persist together.
                fbDialogSize["width"] = value.Width;
                fbDialogSize["height"] = value.Height;
                FunctionGuidanceOptionKey[DIALOGSIZE] = fbDialogSize;
            }
        }

        public static bool FBDialogOperand
        {
            get
            {
                // Read with no default; HasOperand reports whether a bool is stored under this
                // name.
                bool operandDisp = (bool)FunctionGuidanceOptionKey[OPRANDOPENED];
                return operandDisp;
            }
            set
            {
                FunctionGuidanceOptionKey[OPRANDOPENED] = value;
            }
        }

        public static System.Drawing.Size FBDialogPanel1Size
        {
            get
            {
                fbDialogPanel1Size = (Dictionary<string, int>)FunctionGuidanceOptionKey[PANEL1SIZE];
                return new System.Drawing.Size(fbDialogPanel1Size["width"], fbDialogPanel1Size["height"]);
            }
            set
            {
                fbDialogPanel1Size["width"] = value.Width;
                fbDialogPanel1Size["height"] = value.Height;
                FunctionGuidanceOptionKey[PANEL1SIZE] = fbDialogPanel1Size;
            }
        }

        public static int FBDialogFunctionBlockHeight
        {
            get
            {
                // No default is applied here; the stored value must be an int.
                fbDialogFunctionBlockHeight = (int)FunctionGuidanceOptionKey[FUNCTIONBLOCKHEIGHT];
                return fbDialogFunctionBlockHeight;
            }
            set
            {
                FunctionGuidanceOptionKey[FUNCTIONBLOCKHEIGHT] = value;
            }
        }

        public static System.Drawing.Size FBDialogPanel2Size
        {
            get
            {
                fbDialogPanel2Size = (Dictionary<string, int>)FunctionGuidanceOptionKey[PANEL2SIZE];
                return new System.Drawing.Size(fbDialogPanel2Size["width"], fbDialogPanel2Size["height"]);
            }
            set
            {
                fbDialogPanel2Size["width"] = value.Width;
                fbDialogPanel2Size["height"] = value.Height;
                FunctionGuidanceOptionKey[PANEL2SIZE] = fbDialogPanel2Size;
            }
        }

        public static System.Drawing.Point FBDialogLocation
        {
            get
            {
                fbDialogLocation = (Dictionary<string, int>)FunctionGuidanceOptionKey[LOCATION];
                // Location dictionaries use the keys "locationX" and "locationY", not width and
                // height.
                return new System.Drawing.Point(fbDialogLocation["locationX"], fbDialogLocation["locationY"]);
            }
            set
            {
                fbDialogLocation["locationX"] = value.X;
                fbDialogLocation["locationY"] = value.Y;
                FunctionGuidanceOptionKey[LOCATION] = fbDialogLocation;
            }
        }

        public static System.Drawing.Size AppendDeviceDialogSize
        {
            get
            {
                // Requires a stored value in the same way as the function-block dialog;
                // HasAppendDeviceDialogSize checks for it.
                appenddeviceDialogSize = (Dictionary<string, int>)AppendDeviceOptionKey[APPENDDEVICEDIALOGSIZE];
                return new System.Drawing.Size(appenddeviceDialogSize["width"], appenddeviceDialogSize["height"]);
            }
            set
            {
                appenddeviceDialogSize["width"] = value.Width;
                appenddeviceDialogSize["height"] = value.Height;
                AppendDeviceOptionKey[APPENDDEVICEDIALOGSIZE] = appenddeviceDialogSize;
            }
        }

        public static System.Drawing.Size AppendDeviceDialogPanelSize
        {
            get
            {
                appenddeviceDialogPanelSize = (Dictionary<string, int>)AppendDeviceOptionKey[APPENDDEVICEPANELSIZE];
                return new System.Drawing.Size(appenddeviceDialogPanelSize["width"], appenddeviceDialogPanelSize["height"]);
            }
            set
            {
                appenddeviceDialogPanelSize["width"] = value.Width;
                appenddeviceDialogPanelSize["height"] = value.Height;
                AppendDeviceOptionKey[APPENDDEVICEPANELSIZE] = appenddeviceDialogPanelSize;
            }
        }

        public static System.Drawing.Point AppendDeviceDialogLocation
        {
            get
            {
                appenddeviceDialogLocation = (Dictionary<string, int>)AppendDeviceOptionKey[APPENDDEVICELOCATION];
                return new System.Drawing.Point(appenddeviceDialogLocation["locationX"], appenddeviceDialogLocation["locationY"]);
            }
            set
            {
                appenddeviceDialogLocation["locationX"] = value.X;
                appenddeviceDialogLocation["locationY"] = value.Y;
                AppendDeviceOptionKey[APPENDDEVICELOCATION] = appenddeviceDialogLocation;
            }
        }

        public static bool EnableAutoDeclare
        {
            get
            {
                // Defaults to true: the stored flag is read only when a bool is present under this
                // name, so an absent value or one of another type enables the feature.
                return !EnableAutoDeclareOptionKey.HasValue(ENABLEAUTODECLARE, typeof(bool))
                       || (bool)EnableAutoDeclareOptionKey[ENABLEAUTODECLARE];
            }
        }

        public static bool EnableLegacyAutoDeclare
        {
            get
            {
                // Shares the auto-declare subkey with EnableAutoDeclare and also defaults to true.
                return !EnableAutoDeclareOptionKey.HasValue(ENABLELEGACYAUTODECLARE, typeof(bool))
                       || (bool)EnableAutoDeclareOptionKey[ENABLELEGACYAUTODECLARE];
            }
        }

        public static bool EnableIL
        {
            get
            {
                // Same default-true rule: only a stored bool false disables it.
                return !EnableILOptionKey.HasValue(ENABLEIL, typeof(bool)) || (bool)EnableILOptionKey[ENABLEIL];
            }
        }

        public static int SourceDownloadTiming
        {
            get
            {
                // Prefers the SourceDownloadTiming2 entry, falls back to the SourceDownloadTiming
                // entry, and returns 4 when neither holds an int.
                if (ProjectOptionKey.HasValue(SOURCEDOWNLOADTIMING2, typeof(int)))
                {
                    return (int)ProjectOptionKey[SOURCEDOWNLOADTIMING2];
                }
                else if (ProjectOptionKey.HasValue(SOURCEDOWNLOADTIMING, typeof(int)))
                {
                    return (int)ProjectOptionKey[SOURCEDOWNLOADTIMING];
                }
                return 4;
            }
            set
            {
                // Stores the exact value under the second name and keeps the first name at most 4
                // by writing 2 for any larger value. Setting 6 stores 6 and 2, and the getter then
                // returns 6. Setting 3 stores 3 under both names.
                ProjectOptionKey[SOURCEDOWNLOADTIMING2] = value;
                if (value > 4)
                {
                    ProjectOptionKey[SOURCEDOWNLOADTIMING] = 2;
                }
                else
                {
                    ProjectOptionKey[SOURCEDOWNLOADTIMING] = value;
                }
            }
        }

        public static string VersionUpPath
        {
            get
            {
                // The value name and the default are the same computed path, so that path is
                // returned until a string is stored.
                if (VersionUpOptionKey.HasValue(VERSIONUPPATH, typeof(string)))
                {
                    return (string)VersionUpOptionKey[VERSIONUPPATH];
                }
                return VERSIONUPPATH;
            }
            set
            {
                VersionUpOptionKey[VERSIONUPPATH] = value;
            }
        }

        public static bool CheckForAllUpdatesOnLoad
        {
            get
            {
                // True unless the marker holds exactly the fixed profile string; a missing value,
                // a non-string value or any other text means all updates are checked.
                return !CheckUpdateOnloadOptionKey.HasValue(LASTCHECKEDPROFILENAME, typeof(string))
                       || (string)CheckUpdateOnloadOptionKey[LASTCHECKEDPROFILENAME] != "GM Programmer V2.1.1.0";
            }
            set
            {
                // Setting true stores an empty string, which the getter treats as a mismatch;
                // setting false stores the fixed string, so later reads return false.
                if (value)
                {
                    CheckUpdateOnloadOptionKey[LASTCHECKEDPROFILENAME] = string.Empty;
                }
                else
                {
                    CheckUpdateOnloadOptionKey[LASTCHECKEDPROFILENAME] = "GM Programmer V2.1.1.0";
                }
            }
        }

        public static uint EtherCatMotorLimit
        {
            get
            {
                // The stored value must be a uint; HasEtherCatMotorLimit checks both its presence
                // and its type.
                etherCatMotorLimit = (uint)EtherCatMotorLimitOptionKey[ETHERCATMOTORLIMIT];
                return etherCatMotorLimit;
            }
            set
            {
                EtherCatMotorLimitOptionKey[ETHERCATMOTORLIMIT] = value;
            }
        }

        /// <summary>
        /// Public, unlike the other option-key properties, and placed under the project root rather
        /// than the user root. Each access fetches the root and calls CreateSubKey again, so no key
        /// object is cached.
        /// </summary>
        public static IOptionKey ProjectOptionKey
        {
            get
            {
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.Project).CreateSubKey(DOWNLOADSUBKEY);
            }
        }

        /// <summary>
        /// Private user-root subkey accessors; like ProjectOptionKey, each call looks the key up
        /// again.
        /// </summary>
        private static IOptionKey FunctionGuidanceOptionKey
        {
            get
            {
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(FUNCTIONGUIDSUBKEY);
            }
        }

        private static IOptionKey EtherCatMotorLimitOptionKey
        {
            get
            {
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(ETHERCATMOTORLIMITSUBKEY);
            }
        }

        private static IOptionKey AppendDeviceOptionKey
        {
            get
            {
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(APPENDDEVICESUBKEY);
            }
        }

        private static IOptionKey VersionUpOptionKey
        {
            get
            {
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(VERSIONSUBKEY);
            }
        }

        private static IOptionKey EnableAutoDeclareOptionKey
        {
            get
            {
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(AUTODECLARESUBKEY);
            }
        }

        private static IOptionKey EnableILOptionKey
        {
            get
            {
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(ILSUBKEY);
            }
        }

        private static IOptionKey CheckUpdateOnloadOptionKey
        {
            get
            {
                // Placed under the machine root rather than the user root, unlike the other
                // private keys.
                return SystemInstances.OptionStorage.GetRootKey(OptionRoot.Machine).CreateSubKey(CHECKUPDATEONLOADSUBKEY);
            }
        }

        /// <summary>
        /// Each Has method checks that the value exists and that it has the type the matching
        /// getter casts to.
        /// </summary>
        public static bool HasDialogSize()
        {
            return FunctionGuidanceOptionKey.HasValue(DIALOGSIZE, typeof(Dictionary<string, int>));
        }

        public static bool HasPanel1Size()
        {
            return FunctionGuidanceOptionKey.HasValue(PANEL1SIZE, typeof(Dictionary<string, int>));
        }

        public static bool HasOperand()
        {
            return FunctionGuidanceOptionKey.HasValue(OPRANDOPENED, typeof(bool));
        }

        public static bool HasLocation()
        {
            return FunctionGuidanceOptionKey.HasValue(LOCATION, typeof(Dictionary<string, int>));
        }

        public static bool HasAppendDeviceDialogSize()
        {
            return AppendDeviceOptionKey.HasValue(APPENDDEVICEDIALOGSIZE, typeof(Dictionary<string, int>));
        }

        public static bool HasAppendDevicePanelSize()
        {
            return AppendDeviceOptionKey.HasValue(APPENDDEVICEPANELSIZE, typeof(Dictionary<string, int>));
        }

        public static bool HasAppendDeviceLocation()
        {
            return AppendDeviceOptionKey.HasValue(APPENDDEVICELOCATION, typeof(Dictionary<string, int>));
        }

        public static bool HasEtherCatMotorLimit()
        {
            return EtherCatMotorLimitOptionKey.HasValue(ETHERCATMOTORLIMIT, typeof(uint));
        }
    }
}
