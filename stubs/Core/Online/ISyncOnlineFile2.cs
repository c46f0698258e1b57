// Stand-in for the host IDE platform: one file that the synchronized file transfer keeps in step on the controller.

namespace _3S.ElreVia.Core.Online
{
    public interface ISyncOnlineFile2 : ISyncOnlineFile
    {
    }
}
