// Stand-in for the host IDE platform: a plug-in that adds tabs to the security screen.

namespace _3S.ElreVia.Core.Security
{
    public interface ISecurityScreenTabProvider
    {
        ISecurityScreenTab[] ServeTabs();
    }
}
