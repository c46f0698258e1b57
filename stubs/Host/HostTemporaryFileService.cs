// Stand-in for the host IDE platform: temporary files in a folder of the program's own under the system's temporary folder.
using System.IO;
using _3S.ElreVia.Core.Engine;

namespace _3S.ElreVia.Host
{
    public class HostTemporaryFileService : ITemporaryFileService
    {
        public string GetTempFile(string stName)
        {
            string stFolder = Path.Combine(Path.GetTempPath(), "ElreViaHost");
            Directory.CreateDirectory(stFolder);
            return Path.Combine(stFolder, stName);
        }
    }
}
