// Stand-in for the host IDE platform: File > Extract Archive: asks for a project archive and extracts what the archive service lets the user select.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{82CFEC92-88B8-4c43-803D-839D2905E589}")]
    public class HostExtractArchiveCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostFileCategory)).Guid;

        public string Name => "Extract Archive...";

        public string Description => "Extracts a project archive.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public string[] BatchCommand => new[] { "file", "extractarchive" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            using (var dialog = new OpenFileDialog { Filter = "Project archives (*.projectarchive)|*.projectarchive|All files (*.*)|*.*" })
            {
                return dialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK ? new[] { dialog.FileName } : null;
            }
        }

        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null || arguments.Length != 1)
            {
                throw new ArgumentException("file extractarchive takes the archive path.");
            }
            var service = ComponentManager.Singleton.CreateInstance<IProjectArchiveService>(TypeGuidAttribute.FromType(typeof(HostProjectArchiveService)).Guid);
            using (AuthFileStream stream = AuthFile.OpenRead(arguments[0]))
            {
                service.LoadArchiveFile(stream, out string stVersion, out IEnumerable<IProjectArchiveItem> items, out IEnumerable<string> cpItems, out string stPlatformId);
                if (service.SelectArchiveContentsToExtract(SystemInstances.FrameForm, stVersion, items, cpItems, stPlatformId, out string stFolder, out IEnumerable<IProjectArchiveItem> selected, out IDictionary<string, string> resolveTable) == DialogResult.OK)
                {
                    stream.Position = 0;
                    service.ExtractArchiveFile(stream, stFolder, selected, resolveTable, null);
                }
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }
    }
}
