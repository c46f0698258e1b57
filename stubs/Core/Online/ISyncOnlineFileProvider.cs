// Stand-in for the host IDE platform: a plug-in that names files for the synchronized file transfer.

namespace _3S.ElreVia.Core.Online
{
    public interface ISyncOnlineFileProvider
    {
    }
}
