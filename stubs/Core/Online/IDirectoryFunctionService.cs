// Stand-in for the host IDE platform: the directory functions of a device (list, create, delete).
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface IDirectoryFunctionService
    {
        IAsyncResult BeginDeleteFile(AsyncCallback callback, object state, string stFileName);
        void EndDeleteFile(IAsyncResult result);
    }
}
