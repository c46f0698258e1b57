// Stand-in for the host IDE platform: packs and extracts project archives.
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace _3S.ElreVia.ProjectArchive
{
    public interface IProjectArchiveService
    {
        void LoadArchiveFile(Stream stream, out string stVersion, out IEnumerable<IProjectArchiveItem> items, out IEnumerable<string> cpItems, out string stPlatformId);
        DialogResult SelectArchiveContentsToExtract(IWin32Window owner, string stVersion, IEnumerable<IProjectArchiveItem> items, IEnumerable<string> cpItems, string stPlatformId, out string stDestinationFolder, out IEnumerable<IProjectArchiveItem> selectedItems, out IDictionary<string, string> resolveTable);
        bool ExtractArchiveFile(Stream stream, string stDestinationFolder, IEnumerable<IProjectArchiveItem> selectedItems, IDictionary<string, string> resolveTable, IExtractProjectArchiveNotifyHandler3 notifyHandler);
    }
}
