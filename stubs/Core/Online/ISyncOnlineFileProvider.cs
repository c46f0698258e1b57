// Stand-in for the host IDE platform: a plug-in that names files for the synchronized file transfer.
using System;
using System.Collections.Generic;
using System.IO;

namespace _3S.ElreVia.Core.Online
{
    public interface ISyncOnlineFileProvider
    {
        string Name { get; }

        bool IsVisible { get; }

        bool IsUpToDate(Guid guidDeviceObject);

        IList<ISyncOnlineFile> UpdateFileInformation(Guid guidDeviceObject);

        bool PrepareTransfer(Guid guidDeviceObject, Guid guidApplication, SyncOnlineFileTiming timing);

        void CleanUpTransfer(Guid guidDeviceObject, Guid guidApplication);

        FileStream GetFileStream(Guid guidDeviceObject, Guid guidApplication, string stFileName, object tag);

        Stream GetStream(Guid guidDeviceObject, Guid guidApplication, string stFileName, object tag);
    }
}
