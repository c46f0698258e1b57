// Stand-in for the host IDE platform: the index of the devices of the open projects.
using System;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceManager
    {
        IDeviceManagerBuffer CreateDeviceBuffer(Predicate<IDeviceManagerInfo> filter);
    }
}
