// Stand-in for the host IDE platform: what a device's description says about file downloads; there are no device descriptions, so the defaults hold.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public static class DownloadTransferHelper
    {
        public static readonly Version RTS_VERSION_3580 = new Version(3, 5, 8, 0);

        public static string GetDefaultVisuDir(Guid deviceGuid)
        {
            return "visu";
        }

        public static bool SupportsSynchronizedFileTransfer(Guid deviceGuid)
        {
            return false;
        }
    }
}
