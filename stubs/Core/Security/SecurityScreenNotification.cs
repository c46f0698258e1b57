// Stand-in for the host IDE platform: what a security screen tab is told about.

namespace _3S.ElreVia.Core.Security
{
    public enum SecurityScreenNotification
    {
        WhenVisible,
        WhenNoLongerVisible,
        WhenHandleCreated,
        WhenHandleDestroyed,
        AfterProjectLoaded,
        BeforeProjectSwitched,
        AfterProjectSwitched,
        WhenIncomingProjectTreeChangingNodeList
    }
}
