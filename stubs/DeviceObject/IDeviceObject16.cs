// Stand-in for the host IDE platform: a device object, version 16.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject16 : IDeviceObject15
    {
    }
}
