// Stand-in for the host IDE platform: Edit > Rename: gives the selected object a new name.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{A816F58D-0385-4184-AA1F-4C14392C8824}")]
    public class HostRefactorRenameCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostEditCategory));

        public override string Name => "Rename...";

        public override bool Enabled => SelectedNode != null;

        public override string[] BatchCommand => new[] { "object", "rename" };

        public override string[] CreateBatchArguments()
        {
            ISVNode node = SelectedNode;
            using (var dialog = new Form { Text = "Rename " + node.Name, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(380, 75), MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var name = new TextBox { Text = node.Name, Location = new Point(10, 12), Width = 360 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(210, 42) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(295, 42) };
                dialog.Controls.AddRange(new Control[] { name, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                return dialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK && name.Text.Trim().Length > 0 ? new[] { node.ObjectGuid.ToString(), name.Text.Trim() } : null;
            }
        }

        public override void ExecuteBatch(string[] arguments)
        {
            CheckArguments(arguments, 2);
            SystemInstances.ObjectMgr.RenameObject(SystemInstances.Engine.Projects.PrimaryProject.Handle, new Guid(arguments[0]), arguments[1]);
        }
    }
}
