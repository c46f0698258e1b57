// Stand-in for the host IDE platform: File > Open Project: reads a project from its plain file (see HostProjectFile) as the primary project.
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{9D09E965-6254-46fd-9C21-B27FD2E97B52}")]
    public class HostFileOpenCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostFileCategory));

        public override string Name => "Open Project...";

        public override bool Enabled => true;

        public override string[] BatchCommand => new[] { "file", "open" };

        // The file, the Guid of a project to open from it (none here) and whether it is opened read-only.
        public override string[] CreateBatchArguments()
        {
            using (var dialog = new OpenFileDialog { Title = "Open Project", Filter = "Projects (*.project)|*.project|All files (*.*)|*.*" })
            {
                return dialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK ? new[] { dialog.FileName, Guid.Empty.ToString(), "False" } : null;
            }
        }

        public override void ExecuteBatch(string[] arguments)
        {
            CheckArguments(arguments, 1);
            ((HostProjectManager)SystemInstances.Engine.Projects).OpenProject(arguments[0]);
        }
    }
}
