// Stand-in for the host IDE platform: the library manager's category of project archive items (the archived libraries).
using _3S.ElreVia.ProjectArchive;

namespace _3S.ElreVia.LibManObject
{
    public class ProjectArchiveCategory : IProjectArchiveCategory
    {
        public string Name => "Referenced libraries";

        public bool SelectByDefault => true;

        public string GetArchiveItemDisplayName(string stItemId)
        {
            return System.IO.Path.GetFileName(stItemId);
        }
    }
}
