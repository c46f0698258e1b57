/*
 * Device kinds declared with no explicit values, so each member's number is its position: RTEX is
 * 0, ECAT 1, ECAT08 2.
 */
namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// GM.specified.config から読み取る特殊デバイス
    /// </summary>
    public enum SpecifiedDeviceType
    {
        /// <summary>
        /// RTEX
        /// </summary>
        RTEX,
        /// <summary>
        /// EtherCAT
        /// </summary>
        ECAT,
        /// <summary>
        /// EtherCAT08
        /// </summary>
        ECAT08,
        /// <summary>
        /// EtherCAT32
        /// </summary>
        ECAT32,
        /// <summary>
        /// EtherCAT64
        /// </summary>
        ECAT64,
        /// <summary>
        /// Inserting, removing or reordering any member changes the numeric value of every member
        /// after it, so a number converted to this type would then name a different kind.
        /// </summary>
        Axis32,
        Axis8,
        CJ,
        CJ3A,
        CSGL1,
        CSGL1R,
        CSGL3,
        CSGT3,
        CSGV3,
        EsDash,
        EsMotionMLT,
        EtherCAT,
        FMR,
        FP7NPxx,
        FPNET,
        GM1,
        GM1P0900,
        GM1P1600,
        GM2,
        GM3,
        GM4_CORRECTION,
        NJ,
        NP1PL,
        NPGP21,
        PanaMotionPro,
        PenSo,
        RECONFIGURABLE_GM2,
        Type_11hxxx,
        Type_1hxxx,
        Type_2ax_L,
        Type_2ax_S,
        iCOM,
    };

}
