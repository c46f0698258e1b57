// Stand-in for the host IDE platform: is told how an archive extraction goes.

namespace _3S.ElreVia.ProjectArchive
{
    public interface IExtractProjectArchiveNotifyHandler3
    {
    }
}
