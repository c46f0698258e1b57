// Stand-in for the host IDE platform: an online device, fifth version.

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineDevice5 : IOnlineDevice3
    {
        IDeviceAddress GetDeviceAddressInUse();
    }
}
