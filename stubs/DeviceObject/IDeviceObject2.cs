// Stand-in for the host IDE platform: a device object with its driver settings.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject2 : IDeviceObject
    {
        IDriverInfo DriverInfo { get; }
    }
}
