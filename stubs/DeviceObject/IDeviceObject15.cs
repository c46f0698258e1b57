// Stand-in for the host IDE platform: a device object, version 15.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject15 : IDeviceObject6
    {
    }
}
