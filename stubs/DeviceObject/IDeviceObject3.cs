// Stand-in for the host IDE platform: a device object, third version.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject3 : IDeviceObject2
    {
    }
}
