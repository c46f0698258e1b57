// Stand-in for the host IDE platform: the window-message wait of the UI thread.
using System.Threading;

namespace _3S.ElreVia.PInvoke
{
    public static class User32
    {
        public static void WaitMessage()
        {
            Thread.Sleep(10);
        }
    }
}
