// Stand-in for the host IDE platform: a device object, eighth version.
using System;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject8 : IDeviceObject6
    {
        void PlugDevice(Guid slotGuid, IDeviceIdentification deviceIdentification, string stName);
    }
}
