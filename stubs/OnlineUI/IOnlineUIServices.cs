// Stand-in for the host IDE platform: the online user interface services.

namespace _3S.ElreVia.OnlineUI
{
    public interface IOnlineUIServices
    {
    }
}
