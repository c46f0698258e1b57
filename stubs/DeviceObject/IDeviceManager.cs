// Stand-in for the host IDE platform: the index of the devices of the open projects, and the device updates.
using System;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceManager
    {
        IDeviceManagerBuffer CreateDeviceBuffer(Predicate<IDeviceManagerInfo> filter);

        event EventHandler<DeviceCancelEventArgs> DeviceUpdating;

        event EventHandler<DeviceEventArgs> DeviceUpdated;
    }
}
