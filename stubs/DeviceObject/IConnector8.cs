// Stand-in for the host IDE platform: a connector of a device, version 8.
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceObject
{
    public interface IConnector8 : IConnector7
    {
        IDeviceIdentification[] AllowOnlyDevices { get; }
    }
}
