// Stand-in for the host IDE platform: the handler after a device logout.

namespace _3S.ElreVia.Core.Online
{
    public delegate void AfterDeviceLogoutEventHandler(object sender, OnlineEventArgs e);
}
