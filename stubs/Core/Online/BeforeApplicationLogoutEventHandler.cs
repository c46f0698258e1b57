// Stand-in for the host IDE platform: the handler before an application logout.

namespace _3S.ElreVia.Core.Online
{
    public delegate void BeforeApplicationLogoutEventHandler(object sender, OnlineCancelEventArgs e);
}
