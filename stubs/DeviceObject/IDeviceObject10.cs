// Stand-in for the host IDE platform: a device object, tenth version.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject10 : IDeviceObject5
    {
    }
}
