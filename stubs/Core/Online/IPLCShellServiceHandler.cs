// Stand-in for the host IDE platform: runs text commands in the shell of a controller's runtime.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface IPLCShellServiceHandler
    {
        IAsyncResult BeginExecuteShellCommand(AsyncCallback callback, object asyncState, string stCommand);

        string EndExecuteShellCommand(IAsyncResult asyncResult);

        void CancelCommand(IAsyncResult asyncResult);
    }
}
