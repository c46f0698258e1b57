namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// コネクタのモジュール種別
    /// </summary>
    public enum ModuleType
    {
        /// <summary>
        /// RTEX Master の通信コネクタ
        /// </summary>
        MasterCommunication = GMProgrammerDefine.MODULETYPERTEX
    }
}
