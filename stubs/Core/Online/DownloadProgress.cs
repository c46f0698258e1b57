// Stand-in for the host IDE platform: the stage of a file download.

namespace _3S.ElreVia.Core.Online
{
    public enum DownloadProgress
    {
        Idle,
        Downloading,
        Finished,
        Unknown = Idle,
        InProgress = Downloading,
        Completed = Finished
    }
}
