// Stand-in for the host IDE platform: makes the synchronized-transfer entry of one downloaded file.

namespace _3S.ElreVia.Core.Objects
{
    public interface ISyncOnlineFileFactory
    {
    }
}
