// Stand-in for the host IDE platform: a file download to a device, run asynchronously and polled for its progress.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface IFileDownload2 : IFileDownload
    {
        IAsyncResult BeginDownload(bool bOverwrite, AsyncCallback callback, object asyncState);

        void GetProgress(IAsyncResult asyncResult, out DownloadProgress progress, out long lSizeCompleted, out long lSizeOfJob);

        void EndDownload(IAsyncResult asyncResult);
    }
}
