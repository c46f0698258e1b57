// Stand-in for the host IDE platform: a file download to a device.

namespace _3S.ElreVia.Core.Online
{
    public interface IFileDownload
    {
    }
}
