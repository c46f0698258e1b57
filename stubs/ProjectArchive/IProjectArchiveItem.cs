// Stand-in for the host IDE platform: an item of a project archive.

namespace _3S.ElreVia.ProjectArchive
{
    public interface IProjectArchiveItem
    {
        IProjectArchiveCategory Category { get; }

        string ItemId { get; }
    }
}
