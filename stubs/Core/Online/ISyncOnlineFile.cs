// Stand-in for the host IDE platform: one file that the synchronized file transfer sends to the controller.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface ISyncOnlineFile
    {
        ISyncOnlineFileProvider Provider { get; }

        string Name { get; }

        string RtsFileName { get; }

        string Description { get; }

        string RtsFilePath { get; }

        string HostFilePath { get; }

        Guid DeviceObject { get; }

        Guid Application { get; }

        bool IsDynamicStream { get; }

        SyncOnlineFileTiming Timing { get; }

        object Tag { get; }
    }
}
