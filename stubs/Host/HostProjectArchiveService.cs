// Stand-in for the host IDE platform: reads and extracts project archives (zip files: the .project file, libraries under Libraries/, device descriptions under Devices/, other files); the user checks the items to extract in its dialog, and they go beside the archive with the project, if the archive holds one.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.ProjectArchive;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{F23B52AD-F5EC-4785-BC13-F1FB7F998DB5}")]
    public class HostProjectArchiveService : IProjectArchiveService5
    {
        private const string LIBRARYFOLDER = "Libraries/";

        private const string DEVICEFOLDER = "Devices/";

        private readonly ProjectArchiveCategory libraryCategory = new ProjectArchiveCategory();

        private readonly HostDeviceArchiveCategory deviceCategory = new HostDeviceArchiveCategory();

        public void LoadArchiveFile(Stream stream, out string stVersion, out IEnumerable<IProjectArchiveItem> items, out IEnumerable<string> cpItems, out string stPlatformId)
        {
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                var names = archive.Entries.Where(e => e.Name.Length > 0).Select(e => e.FullName).ToList();
                string stProject = names.FirstOrDefault(n => n.EndsWith(".project", System.StringComparison.OrdinalIgnoreCase));
                stVersion = stProject;
                items = names.Where(n => n.StartsWith(LIBRARYFOLDER)).Select(n => (IProjectArchiveItem)new ProjectArchiveItem(libraryCategory, n))
                    .Concat(names.Where(n => n.StartsWith(DEVICEFOLDER)).Select(n => new ProjectArchiveItem(deviceCategory, n))).ToList();
                cpItems = names.Where(n => n != stProject && !n.StartsWith(LIBRARYFOLDER) && !n.StartsWith(DEVICEFOLDER)).ToList();
                stPlatformId = null;
            }
        }

        public DialogResult SelectArchiveContentsToExtract(IWin32Window owner, string stVersion, IEnumerable<IProjectArchiveItem> items, IEnumerable<string> cpItems, string stPlatformId, out string stDestinationFolder, out IEnumerable<IProjectArchiveItem> selectedItems, out IDictionary<string, string> resolveTable)
        {
            return SelectArchiveContentsToExtract(owner, null, stVersion, items, cpItems, stPlatformId, out string _, out stDestinationFolder, out string _, out selectedItems, out resolveTable);
        }

        public DialogResult SelectArchiveContentsToExtract(IWin32Window owner, string stArchivePath, string stProjectPathRelative, IEnumerable<IProjectArchiveItem> items, IEnumerable<string> cpItems, string stPlatformId, out string stDestinationProjectPath, out string stDestinationLibraryPath, out string stDestinationDevicePath, out IEnumerable<IProjectArchiveItem> selectedItems, out IDictionary<string, string> resolveTable)
        {
            string stFolder = Path.GetDirectoryName(Path.GetFullPath(stArchivePath ?? "."));
            stDestinationProjectPath = stProjectPathRelative == null ? null : Path.Combine(stFolder, stProjectPathRelative);
            stDestinationLibraryPath = stFolder;
            stDestinationDevicePath = null;
            resolveTable = new Dictionary<string, string>();
            using (var dialog = new ExtractProjectArchiveAdvancedDialog(stDestinationProjectPath, items))
            {
                DialogResult result = dialog.ShowDialog(owner);
                selectedItems = result == DialogResult.OK ? dialog.SelectedItems : null;
                return result;
            }
        }

        public bool ExtractArchiveFile(Stream stream, string stDestinationFolder, IEnumerable<IProjectArchiveItem> selectedItems, IDictionary<string, string> resolveTable, IExtractProjectArchiveNotifyHandler3 notifyHandler)
        {
            var wanted = new HashSet<string>(selectedItems.Select(i => i.ItemId));
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                foreach (ZipArchiveEntry entry in archive.Entries.Where(e => e.Name.Length > 0 && (wanted.Contains(e.FullName) || e.FullName.EndsWith(".project", System.StringComparison.OrdinalIgnoreCase))))
                {
                    string stPath = Path.Combine(stDestinationFolder, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(stPath));
                    entry.ExtractToFile(stPath, true);
                }
            }
            return true;
        }

        public bool ExtractArchiveFile(Stream stream, string stDestinationProjectPath, string stDestinationLibraryPath, string stDestinationDevicePath, IEnumerable<IProjectArchiveItem> selectedItems, IDictionary<string, string> resolveTable, IExtractProjectArchiveNotifyHandler3 notifyHandler)
        {
            return ExtractArchiveFile(stream, stDestinationLibraryPath, selectedItems, resolveTable, notifyHandler);
        }
    }
}
