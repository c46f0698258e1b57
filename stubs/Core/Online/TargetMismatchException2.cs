// Stand-in for the host IDE platform: the device that answered is not the one the project's settings name.
using System;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.Core.Online
{
    public class TargetMismatchException2 : Exception
    {
        public TargetMismatchException2(IDeviceIdentification deviceId, IDeviceIdentification deviceIdSettings)
            : base("The target does not match the device of the project.")
        {
            DeviceId = deviceId;
            DeviceIdSettings = deviceIdSettings;
        }

        public IDeviceIdentification DeviceId { get; }

        public IDeviceIdentification DeviceIdSettings { get; }
    }
}
