// Stand-in for the host IDE platform: a connector of a device, version 3.

namespace _3S.ElreVia.DeviceObject
{
    public interface IConnector3 : IConnector
    {
        IDeviceObject GetHost();
    }
}
