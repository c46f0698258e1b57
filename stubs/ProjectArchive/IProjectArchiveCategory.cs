// Stand-in for the host IDE platform: a category of project archive items (libraries, files, ...).

namespace _3S.ElreVia.ProjectArchive
{
    public interface IProjectArchiveCategory
    {
        string Name { get; }

        bool SelectByDefault { get; }

        string GetArchiveItemDisplayName(string stItemId);
    }
}
