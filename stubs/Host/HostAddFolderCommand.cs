// Stand-in for the host IDE platform: Project > Add Folder: adds a folder below the selected node of the navigator tree.
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.NavigatorControl;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{5675A6FD-04F4-43D0-9483-8B980E37A28C}")]
    public class HostAddFolderCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostObjectsCategory));

        public override string Name => "Add Folder...";

        public override bool Enabled => SelectedNode != null;

        public override string[] BatchCommand => new[] { "project", "addfolder" };

        public override string[] CreateBatchArguments()
        {
            using (var dialog = new HostAddObjectDialog(new HostFolderObjectFactory(), "NewFolder"))
            {
                return dialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK ? new[] { SelectedNode.ObjectGuid.ToString(), dialog.ObjectName } : null;
            }
        }

        // The folder belongs to the navigator it is added in (the Devices navigator unless a POUs navigator is active).
        public override void ExecuteBatch(string[] arguments)
        {
            CheckArguments(arguments, 2);
            Guid structuredViewGuid = (SystemInstances.Engine.Frame?.ActiveView as INavigatorControl)?.StructuredViewGuid ?? TypeGuidAttribute.FromType(typeof(HostDeviceNavigatorViewFactory)).Guid;
            SystemInstances.ObjectMgr.AddObject(SystemInstances.Engine.Projects.PrimaryProject.Handle, new Guid(arguments[0]), Guid.NewGuid(), new HostFolderObject { StructuredViewGuid = structuredViewGuid }, arguments[1]);
        }
    }
}
