/*
 * Holds one selectable setting for each of four Ch0 inputs, eight Ch0 outputs and an input time
 * constant, as enum-typed properties. The Localize attributes take each property's group, label
 * and help text from resource keys. EnumConverterClass shows each enum member as the resource
 * string stored under the member's own name, or as the name itself when no such string exists, and
 * maps that text back to the member. Each property starts at its enum's zero member, since an
 * unset auto-property of enum type holds 0.
 */
using System.ComponentModel;
using Lorvolin.GMProgrammer.GMCommon;
using _3S.ElreVia.DeviceEditor;

namespace Lorvolin.GMProgrammer.GMMainUnit.CPUIO
{
    /// <summary>
    /// Has no constructor or logic: a caller reads or sets the properties. The attributes on each
    /// property are read through TypeDescriptor, which is how its category, display name,
    /// description and converter reach a property editor.
    /// </summary>
    internal class CPUIOParameter
    {
        #region Proterties

        /// <summary>
        /// The four inputs share the TCIO_LBL_CAT_CH0_IN category, so they appear as one group, and
        /// LocalizeCategoryAttribute gives that category name two leading tabs.
        /// </summary>
        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_IN" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0In00" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0In00" )]
        public Ch0In00Type ExUnitCfg_t_Select_Ch0_In00 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_IN" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0In01" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0In01" )]
        public Ch0In01Type ExUnitCfg_t_Select_Ch0_In01 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_IN" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0In02" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0In02" )]
        public Ch0In02Type ExUnitCfg_t_Select_Ch0_In02 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_IN" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0In03" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0In03" )]
        public Ch0In03Type ExUnitCfg_t_Select_Ch0_In03 { get; set; }

        /// <summary>
        /// The eight outputs share TCIO_LBL_CAT_CH0_OUT, whose name gets one leading tab. Under an
        /// ordinal name sort this group therefore comes after the input group, which has two tabs,
        /// and after the time-constant group, which has three.
        /// </summary>
        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_OUT" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0Out00" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0Out00" )]
        public Ch0Out00Type ExUnitCfg_t_Select_Ch0_Out00 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_OUT" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0Out01" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0Out01" )]
        public Ch0Out01Type ExUnitCfg_t_Select_Ch0_Out01 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_OUT" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0Out02" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0Out02" )]
        public Ch0Out02Type ExUnitCfg_t_Select_Ch0_Out02 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_OUT" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0Out03" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0Out03" )]
        public Ch0Out03Type ExUnitCfg_t_Select_Ch0_Out03 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_OUT" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0Out04" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0Out04" )]
        public Ch0Out04Type ExUnitCfg_t_Select_Ch0_Out04 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_OUT" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0Out05" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0Out05" )]
        public Ch0Out05Type ExUnitCfg_t_Select_Ch0_Out05 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_OUT" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0Out06" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0Out06" )]
        public Ch0Out06Type ExUnitCfg_t_Select_Ch0_Out06 { get; set; }

        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_CH0_OUT" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_Ch0Out07" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_Ch0Out07" )]
        public Ch0Out07Type ExUnitCfg_t_Select_Ch0_Out07 { get; set; }

        /// <summary>
        /// Unlike the channel settings, this one takes eight values instead of two, and it sits
        /// alone in the category that gets three leading tabs.
        /// </summary>
        [TypeConverter(typeof(EnumConverterClass))]
        [LocalizeCategory( "TCIO_LBL_CAT_INPUT_TIME_CONSTANT" )]
        [LocalizeDisplayName( "TCIO_DISPLAY_NAME_INPUT_TIME_CONSTANT" )]
        [LocalizeDescription( "TCIO_DESCRIPTION_InputTimeConstant" )]
        public InputTimeConstantType ExUnitCfg_t_InCnst { get; set; }

        #endregion

        #region Properietaries

        /// <summary>
        /// Every channel enum has exactly the members 0 and 1. Their names double as resource keys,
        /// so renaming a member changes which string EnumConverterClass looks up, and the raw name
        /// is shown when no resource matches.
        /// </summary>
        public enum Ch0In00Type
        {
            TCIO_VALUE_Ch0In00_0 = 0,
            TCIO_VALUE_Ch0In00_1 = 1,
        }
        public enum Ch0In01Type
        {
            TCIO_VALUE_Ch0In01_0 = 0,
            TCIO_VALUE_Ch0In01_1 = 1,
        }
        public enum Ch0In02Type
        {
            TCIO_VALUE_Ch0In02_0 = 0,
            TCIO_VALUE_Ch0In02_1 = 1,
        }
        public enum Ch0In03Type
        {
            TCIO_VALUE_Ch0In03_0 = 0,
            TCIO_VALUE_Ch0In03_1 = 1,
        }
        public enum Ch0Out00Type
        {
            TCIO_VALUE_Ch0Out00_0 = 0,
            TCIO_VALUE_Ch0Out00_1 = 1,
        }
        public enum Ch0Out01Type
        {
            TCIO_VALUE_Ch0Out01_0 = 0,
            TCIO_VALUE_Ch0Out01_1 = 1,
        }
        public enum Ch0Out02Type
        {
            TCIO_VALUE_Ch0Out02_0 = 0,
            TCIO_VALUE_Ch0Out02_1 = 1,
        }
        public enum Ch0Out03Type
        {
            TCIO_VALUE_Ch0Out03_0 = 0,
            TCIO_VALUE_Ch0Out03_1 = 1,
        }
        public enum Ch0Out04Type
        {
            TCIO_VALUE_Ch0Out04_0 = 0,
            TCIO_VALUE_Ch0Out04_1 = 1,
        }
        public enum Ch0Out05Type
        {
            TCIO_VALUE_Ch0Out05_0 = 0,
            TCIO_VALUE_Ch0Out05_1 = 1,
        }
        public enum Ch0Out06Type
        {
            TCIO_VALUE_Ch0Out06_0 = 0,
            TCIO_VALUE_Ch0Out06_1 = 1,
        }
        public enum Ch0Out07Type
        {
            TCIO_VALUE_Ch0Out07_0 = 0,
            TCIO_VALUE_Ch0Out07_1 = 1,
        }
        /// <summary>
        /// Members run from 0 to 7 with no gaps, and as with the channel enums each member name is
        /// the resource key for its displayed text.
        /// </summary>
        public enum InputTimeConstantType
        {
            TCIO_VALUE_InputTimeConstant_0 = 0,
            TCIO_VALUE_InputTimeConstant_1 = 1,
            TCIO_VALUE_InputTimeConstant_2 = 2,
            TCIO_VALUE_InputTimeConstant_3 = 3,
            TCIO_VALUE_InputTimeConstant_4 = 4,
            TCIO_VALUE_InputTimeConstant_5 = 5,
            TCIO_VALUE_InputTimeConstant_6 = 6,
            /// <summary>
            /// EnumConverterClass maps text back to a value by exact match on the displayed string.
            /// If two members of one enum had equal resource strings, its constructor would throw
            /// on the duplicate dictionary key.
            /// </summary>
            TCIO_VALUE_InputTimeConstant_7 = 7,
        }
        #endregion
    }
}
