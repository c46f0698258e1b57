// Stand-in for the host IDE platform: when a synchronized file is transferred.

namespace _3S.ElreVia.Core.Online
{
    public enum SyncOnlineFileTiming
    {
        StateOffline,
        RebuildApplication,
    }
}
