// Stand-in for the host IDE platform: packs and extracts project archives (project and library destinations apart).
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace _3S.ElreVia.ProjectArchive
{
    public interface IProjectArchiveService5 : IProjectArchiveService
    {
        DialogResult SelectArchiveContentsToExtract(IWin32Window owner, string stArchivePath, string stProjectPathRelative, IEnumerable<IProjectArchiveItem> items, IEnumerable<string> cpItems, string stPlatformId, out string stDestinationProjectPath, out string stDestinationLibraryPath, out string stDestinationDevicePath, out IEnumerable<IProjectArchiveItem> selectedItems, out IDictionary<string, string> resolveTable);

        bool ExtractArchiveFile(Stream stream, string stDestinationProjectPath, string stDestinationLibraryPath, string stDestinationDevicePath, IEnumerable<IProjectArchiveItem> selectedItems, IDictionary<string, string> resolveTable, IExtractProjectArchiveNotifyHandler3 notifyHandler);
    }
}
