// Stand-in for the host IDE platform: an item of a project archive, named by its category and id.

namespace _3S.ElreVia.ProjectArchive
{
    public class ProjectArchiveItem : IProjectArchiveItem
    {
        public ProjectArchiveItem(IProjectArchiveCategory category, string stItemId)
        {
            Category = category;
            ItemId = stItemId;
        }

        public IProjectArchiveCategory Category { get; }

        public string ItemId { get; }
    }
}
