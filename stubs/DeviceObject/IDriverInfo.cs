// Stand-in for the host IDE platform: the driver settings of a device.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDriverInfo
    {
    }
}
