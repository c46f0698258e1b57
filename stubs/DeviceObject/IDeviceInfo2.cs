// Stand-in for the host IDE platform: the descriptive data of a device description, second version.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceInfo2 : IDeviceInfo
    {
        string DefaultInstanceName { get; }
    }
}
