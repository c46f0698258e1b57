// Stand-in for the host IDE platform: a service that shows the online help.

namespace _3S.ElreVia.Core.OnlineHelp
{
    public interface IOnlineHelpService
    {
    }
}
