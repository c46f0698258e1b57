// Stand-in for the host IDE platform: the online help service; no help culture is chosen, so the program's culture applies.
using System.Globalization;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.OnlineHelp;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{3F8AA5A4-C0A2-4E9D-9805-2BC4468994F0}")]
    public class HostOnlineHelpService : IOnlineHelpService2
    {
        public CultureInfo ActiveCulture => null;
    }
}
