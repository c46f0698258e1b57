// Stand-in for the host IDE platform: the online manager, version 11: creates an online device for a device found on the network.
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineManager11 : IOnlineManager
    {
        IOnlineDevice CreateOnlineDevice(string stGatewayName, IDeviceAddress address, IDeviceIdentification deviceIdentification, bool bCheckDeviceId);
    }
}
