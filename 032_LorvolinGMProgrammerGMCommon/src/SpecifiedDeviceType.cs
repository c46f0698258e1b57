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
    };

}
