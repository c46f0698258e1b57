// Stand-in for the host IDE platform: the driver settings of a device, version 4.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDriverInfo4 : IDriverInfo
    {
    }
}
