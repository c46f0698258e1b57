// Stand-in for the host IDE platform: an object that writes its content into an archive.

namespace _3S.ElreVia.Utilities
{
    public interface IArchivable
    {
        void Archive(IArchiveWriter writer);
    }
}
