// Stand-in for the host IDE platform: the online connection to a device, version 13.

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineDevice13 : IOnlineDevice10
    {
    }
}
