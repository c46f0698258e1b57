// Stand-in for the host IDE platform: the handler after an application login.

namespace _3S.ElreVia.Core.Online
{
    public delegate void AfterApplicationLoginEventHandler(object sender, OnlineEventArgs e);
}
