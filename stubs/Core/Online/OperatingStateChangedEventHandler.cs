// Stand-in for the host IDE platform: the handler of an operating state change.

namespace _3S.ElreVia.Core.Online
{
    public delegate void OperatingStateChangedEventHandler(object sender, OnlineEventArgs e);
}
