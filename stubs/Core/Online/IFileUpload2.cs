// Stand-in for the host IDE platform: a file upload from a device, second version.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface IFileUpload2
    {
        IAsyncResult BeginUpload(bool bOverwrite, AsyncCallback callback, object state);
        void GetProgress(IAsyncResult handle, out UploadProgress progress, out long received, out long total);
        void CancelUpload(IAsyncResult handle);
        void EndUpload(IAsyncResult handle);
    }
}
