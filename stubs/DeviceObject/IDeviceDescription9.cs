// Stand-in for the host IDE platform: a device description, ninth version.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceDescription9 : IDeviceDescription
    {
        bool AutoInsertDependentDevices { get; }
    }
}
