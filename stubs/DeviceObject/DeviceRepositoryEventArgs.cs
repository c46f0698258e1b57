// Stand-in for the host IDE platform: an event of the device repository about one description.
using System;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceObject
{
    public class DeviceRepositoryEventArgs : EventArgs
    {
        public DeviceRepositoryEventArgs(IDeviceIdentification deviceIdentification)
        {
            DeviceIdentification = deviceIdentification;
        }

        public IDeviceIdentification DeviceIdentification { get; }
    }
}
