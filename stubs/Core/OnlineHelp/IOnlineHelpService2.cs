// Stand-in for the host IDE platform: the online help service with its culture.
using System.Globalization;

namespace _3S.ElreVia.Core.OnlineHelp
{
    public interface IOnlineHelpService2 : IOnlineHelpService
    {
        CultureInfo ActiveCulture { get; }
    }
}
