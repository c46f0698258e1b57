namespace Lorvolin.GMProgrammer.GMVersionUp
{
    /// <summary>
    /// One unit of the connected controller, as read by GetConnectedDeviceListCommand, with the
    /// version chosen for it and the result of its version up.
    /// </summary>
    public class DeviceInfo
    {
        public int UnitState { get; set; }

        public string UnitCode { get; set; }

        public string UnitName { get; set; }

        public string ProductNo { get; set; }

        public string ProductVersion { get; set; }

        public string HardVersion { get; set; }

        public string UpdateVersion { get; set; }

        public string Result { get; set; }
    }
}
