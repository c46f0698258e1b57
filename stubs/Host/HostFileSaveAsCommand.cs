// Stand-in for the host IDE platform: File > Save Project As: writes the primary project in its plain file (see HostProjectFile).
using System;
using System.IO;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{D837C466-1B18-4125-9877-5E9EAA6FA4B8}")]
    public class HostFileSaveAsCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostFileCategory));

        public override string Name => "Save Project As...";

        public override string[] BatchCommand => new[] { "file", "saveas" };

        // The file and the profile the project is saved for.
        public override string[] CreateBatchArguments()
        {
            string stPath = SystemInstances.Engine.Projects.PrimaryProject.Path;
            using (var dialog = new SaveFileDialog { Title = "Save Project As", Filter = "Projects (*.project)|*.project|All files (*.*)|*.*", FileName = Path.GetFileName(stPath) })
            {
                return dialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK ? new[] { dialog.FileName, ComponentManager.Singleton.ActiveProfileName } : null;
            }
        }

        public override void ExecuteBatch(string[] arguments)
        {
            CheckArguments(arguments, 1);
            ((HostProjectManager)SystemInstances.Engine.Projects).SaveProject(SystemInstances.Engine.Projects.PrimaryProject, arguments[0]);
        }
    }
}
