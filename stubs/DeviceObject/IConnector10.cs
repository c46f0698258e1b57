// Stand-in for the host IDE platform: a connector of a device, version 10.

namespace _3S.ElreVia.DeviceObject
{
    public interface IConnector10 : IConnector
    {
        IDriverInfo2 DriverInfo { get; }
    }
}
