/*
 * Collects the fixed identifiers the plug-in shares: homing parameter IDs with their table row and
 * column positions, device and module type codes, commissioning function block and library names,
 * and the instance-member paths used to read and drive the power, inch, jog, homing, stop and
 * reset blocks. Each member path is a movement-function prefix followed by a dot and a member
 * name. If a prefix changes, both the prefix and every path that contains it have to change
 * together. ParameterIDs is the only member that can be changed at run time, and its order is tied
 * to RowNoParameters.
 */
using System;
using System.Reflection;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMRTEX
{   
    public static class Constants
    {
        #region Public Constants
        public const string HomeSectionName = "AXIS_REF: Panasonci specific configuration";

        /// <summary>
        /// Int64 is needed because 0x80000000 is 2147483648, one more than int.MaxValue. The ten
        /// IDs run consecutively up to 0x80000009.
        /// </summary>
        public const Int64 HomingMethod = 0x80000000;
        public const Int64 HomeTargetSpeed = 0x80000001;
        public const Int64 HomeCreepSpeed = 0x80000002;
        public const Int64 HomeAcceleration = 0x80000003;
        public const Int64 HomeDeceleration = 0x80000004;
        public const Int64 HomeJerk = 0x80000005;
        public const Int64 HomeDirection = 0x80000006;
        public const Int64 HomeTrigRef = 0x80000007;
        public const Int64 HomeLimitTime = 0x80000008;
        public const Int64 HomeTorqueThreshold = 0x80000009;

        /// <summary>
        /// Static and settable, so any assignment replaces the list for every caller. Indexing with
        /// a row value works only while both keep the same order:
        /// ParameterIDs[(int)RowNoParameters.RowNo_HomeJerk] is ParameterIDs[5], which is HomeJerk.
        /// </summary>
        internal static long[] ParameterIDs
        {
            get { return parameterIDs; }
            set { parameterIDs = value; }
        }
        /// <summary>
        /// Ten entries, one per row from RowNo_HomingMethod (0) to RowNo_HomeTorqueThreshold (9).
        /// </summary>
        private static long[] parameterIDs = new long[] {HomingMethod,
        HomeTargetSpeed,
        HomeCreepSpeed,
        HomeAcceleration,
        HomeDeceleration,
        HomeJerk, HomeDirection, HomeTrigRef, HomeLimitTime, HomeTorqueThreshold};
        #endregion

        // SMC_Parent
        public const int A5NParentModuleType = 0x04E0;    // 1248 Parent
        /// <summary>
        /// Same value as SMDRIVESPECIFIC (1029), while A5NParentModuleType has the same value as
        /// SMDRIVELOGIC (1248).
        /// </summary>
        public const int A5NModuleType = 0x0405;    // 1029 Interface
        public const string A5NTypeName = "SM3_Drive_RTEX_A5N";

        // SMC_Parent
        public const int A6NParentModuleType = 0x04E1;    // 1249 Parent
        /// <summary>
        /// Same value as SMDRIVESERCOSIII (1030). The A6N parent code is one above the A5N parent
        /// code.
        /// </summary>
        public const int A6NModuleType = 0x0406;    // 1030 Interface
        public const string A6NTypeName = "SM3_Drive_RTEX_A6N";

        // FB
        public const uint COMMINCHDISTANCE = 3000;
        /// <summary>
        /// Together with COMMINCHDISTANCE, these five inch parameter IDs run consecutively from
        /// 3000 to 3004.
        /// </summary>
        public const uint COMMINCHVELOCITY = 3001;
        public const uint COMMINCHACCELERATION = 3002;
        public const uint COMMINCHDECELERATION = 3003;
        public const uint COMMINCHJERK = 3004;

        // Monitoring
        public const string COMMSTATUS = "WCommunicationState";
        /// <summary>
        /// Set and actual names come in pairs for position, velocity, acceleration and torque.
        /// </summary>
        public const string SETPOSITION = "FSetPosition";
        public const string ACTPOSITION = "FActPosition";
        public const string SETVELOCITY = "FSetVelocity";
        public const string ACTVELOCITY = "FActVelocity";
        public const string SETACCEL = "FSetAcceleration";
        public const string ACTACCEL = "FActAcceleration";

        public const string SETTORQUE = "FSetTorque";
        public const string ACTTORQUE = "FActTorque";
        
        public const string AXISSTATE = "NAxisState";
        public const string POSERROR = "BError";
        public const string POSERRORID = "DwErrorID";
        public const string FBERROR = "FbeFBError";

        public const string DRIVEERROR = "UiDriveInterfaceError";
        public const string DRIVEERRORSTR = "StrDriveInterfaceError";

        /// <summary>
        /// Holds the same text as FBSUFFIX. SMCFBSUFFIX differs only by having no 2.
        /// </summary>
        public const string COMMSUFIX = "_Comm2_";

        // Movement functions
        public const string MCPower = "pwr";
        /// <summary>
        /// Each prefix here is the first segment of the member paths below. For example, MCInch
        /// "sic" plus ".Busy" gives SMCIBUSY.
        /// </summary>
        public const string MCHoming = "pch";
        public const string MCInch = "sic";
        public const string MCJog = "mjg";
        public const string MCReset = "rst";
        public const string MCStop = "stp";

        // Power
        public const string MCPSTATUS = "pwr.Status";
        public const string MCPREGULATORON = "pwr.bRegulatorOn";

        // Inch
        public const string SMCIINCHFW = "sic.InchForward";
        public const string SMCIINCHBW = "sic.InchBackward";
        public const string SMCIDISTANCE = "sic.Distance";
        public const string SMCIVELOCITY = "sic.Velocity";
        public const string SMCIACCELL = "sic.Acceleration";
        public const string SMCIDEACCELL = "sic.Deceleration";
        public const string SMCIJERK = "sic.Jerk";
        public const string SMCIBUSY = "sic.Busy";

        // Homing
        public const string MCHEXECUTE = "pch.Execute";
        public const string MCHDONE = "pch.Done";
        public const string MCHBUSY = "pch.Busy";
        public const string MCHERROR = "pch.Error";
        public const string MCHABORTED = "pch.CommandAborted";
        public const string MCHERRORID = "pch.ErrorID";

        // STOP
        public const string STPEXECUTE = "stp.Execute";
        public const string STPDEACCELL = "stp.Deceleration";
        public const string STPDONE = "stp.Done";
        public const string STPERROR = "stp.Error";
        public const string STPBUSY = "stp.Busy";

        // Jog
        public const string SMJJOGFW = "mjg.JogForward";
        public const string SMJJOGBW = "mjg.JogBackward";
        public const string SMJVELOCITY = "mjg.Velocity";
        public const string SMJACCELL = "mjg.Acceleration";
        public const string SMJDEACCELL = "mjg.Deceleration";
        public const string SMJJERK = "mjg.Jerk";
        public const string SMJJOGBUSY = "mjg.Busy";

        // Reset
        public const string MCREXECUTE = "rst.Execute";
        public const string MCRDONE = "rst.Done";
        public const string MCRERROR = "rst.Error";

        // Logic device types
        public const int SMPLCTYPE = 4102;  // 0x1006
        public const int SMDRIVEGENERAL = 1024; // 0x400  

        // Axis devices
        public const int SMDRIVEPOSCONTROL = 1025;  // 0x401
        public const int SMDRIVECAN = 1026; // 0x402
        public const int SMDRIVEETHERCAT = 1027;    // 0x403  
        public const int SMDRIVESPECIFIC = 1029;    // 0x405    
        public const int SMDRIVESERCOSIII = 1030;   // 0x406

        // Encoders
        public const int SMENCODER = 1152;  // 0x480
        public const int SMENCODERFIX = 1153;    // 0x481
        public const int SMENCODERCAN = 1154;    // 0x482
        public const int SMENCODERETHERCAT = 1155;    // 0x483

        // Logical axes
        public const int SMLDRIVECAN = 1184;    // 0x4A0
        public const int SMLDRIVEETHERCAT = 1185;    // 0x4A1
        /// <summary>
        /// Same code as A5NParentModuleType, 0x04E0.
        /// </summary>
        public const int SMDRIVELOGIC = 1248;       // 0x4E0  Logic

        public const int SMLDRIVECiA402GENERIC = 1278;
        public const int SMDRIVECiA402GENERIC = 1279;

        public const int SMDRIVESOEGENERIC = 1279;       // 0x4FF  

        public const UInt32 CANREMOTEDEVICE = 18;

        public const string HIDDENONLINECONFIGAPPLICATION = "HiddenOnlineConfigModeApp";
        public const string HIDDENONLINECONFIGAPPLICATIONOBJ = "HiddenApplicationObject";

        public const string SMCFBName = "SMC_Commissioning";
        /// <summary>
        /// Paired with SMCFBName. The PMC pair, FBName and FBSUFFIX, is defined further down.
        /// </summary>
        public const string SMCFBSUFFIX = "_Comm_";

        public const string StPMCLibname = "LorvolinOriginalLibrary";

        public const string StSMCLibname = "SM3_Basic";

        public const string StVendor = "Lorvolin Corporation";

        public const string StVersion = "*";

        public const string StIdentifier = "PANA_LIB";

        public const string StPlaceHolderLib = "LorvolinOrgLibrary";

        public const string FBName = "PMC_Commissioning";
        public const string FBSUFFIX = "_Comm2_";

        /// <summary>
        /// Read once during static initialization from the PlugInGuidAttribute of the executing
        /// assembly, which is the assembly holding this class. Unlike the const fields, this value
        /// is not copied into callers at compile time.
        /// </summary>
        public static readonly Guid PLUGINGUID = PlugInGuidAttribute.FromAssembly(Assembly.GetExecutingAssembly()).Guid;

        /// <summary>
        /// Column indexes for the homing parameter table: the item name is in column 0 and its
        /// value in column 1.
        /// </summary>
        public enum ColumnNoParameters
        {
            ColumnNo_ItemName = 0,
            ColumnNo_value = 1
        }
        /// <summary>
        /// Row order matches parameterIDs element for element, so a row index maps straight to its
        /// ID.
        /// </summary>
        public enum RowNoParameters
        {
            RowNo_HomingMethod = 0,
            RowNo_HomeTargetSpeed = 1,
            RowNo_HomeCreepSpeed = 2,
            RowNo_HomeAcceleration = 3,
            RowNo_HomeDeceleration = 4,
            RowNo_HomeJerk = 5,
            RowNo_HomeDirection = 6,
            RowNo_HomeTrigRef = 7,
            RowNo_HomeLimitTime = 8,
            RowNo_HomeTorqueThreshold = 9
        }
        /// <summary>
        /// Eleven contiguous codes from 0 to 10, so a value is one of these members exactly when it
        /// lies in that range.
        /// </summary>
        public enum MethodValues
        {
            DOG_1 = 0,
            DOG_2 = 1,
            DOG_3 = 2,
            LIMIT_1 = 3,
            LIMIT_2 = 4,
            HOME = 5,
            STOP_1 = 6,
            STOP_2 = 7,
            DATA = 8,
            PRESET = 9,
            HIGH = 10
        }
        public enum DirectionValues
        {
            /// <summary>
            /// No member is 0, so default(DirectionValues) holds an unnamed value.
            /// </summary>
            Negative = -1,
            Positive = 1
        }
        public enum TrigValues
        {
            /// <summary>
            /// The codes are not contiguous, so a simple range check cannot test them. Only 17, 26
            /// and 28 are named.
            /// </summary>
            Z_PHASE = 17,
            EXT2_RISING_EDGE = 26,
            EXT3_RISING_EDGE = 28
        }

        /// <summary>
        /// Both maxima have fifteen significant digits. The second has fourteen digits before the
        /// point and one after it.
        /// </summary>
        public static readonly decimal LRealValueMax1 = 999999999999999;
        public static readonly decimal LRealValueMax2 = 99999999999999.9M;
        public static readonly decimal LRealValueMin = 0;
        /// <summary>
        /// 4294967295 is 2^32 - 1, the largest 32-bit unsigned integer.
        /// </summary>
        public static readonly decimal DataTimeValueMax = 4294967295;
        public static readonly decimal DataTimeValueMin = 0;
    }
}
