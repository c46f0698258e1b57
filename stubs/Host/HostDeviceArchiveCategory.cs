// Stand-in for the host IDE platform: the category of project archive items that are device descriptions (kept under Devices/ in the archive).
using _3S.ElreVia.ProjectArchive;

namespace _3S.ElreVia.Host
{
    public class HostDeviceArchiveCategory : IProjectArchiveCategory
    {
        public string Name => "Devices";

        public bool SelectByDefault => true;

        public string GetArchiveItemDisplayName(string stItemId)
        {
            return System.IO.Path.GetFileName(stItemId);
        }
    }
}
