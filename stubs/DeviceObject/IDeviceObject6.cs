// Stand-in for the host IDE platform: a device object, version 6.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject6 : IDeviceObject5
    {
    }
}
