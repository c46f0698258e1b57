// Stand-in for the host IDE platform: a synchronized-file provider that is told whether the transfer is an online change.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface ISyncOnlineFileProvider2 : ISyncOnlineFileProvider
    {
        bool PrepareTransfer(Guid guidDeviceObject, Guid guidApplication, SyncOnlineFileTiming timing, bool bIsOnlineChange);
    }
}
