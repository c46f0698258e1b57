// Stand-in for the host IDE platform: Project > Properties: opens the properties dialog of the selected object (or of the project handle and object Guid given as batch arguments).
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{52679667-9219-4FA0-BC96-E1FA0BF437CA}")]
    public class HostPropertiesCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostObjectsCategory)).Guid;

        public string Name => "Properties...";

        public string Description => "Shows the properties of the selected object.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => SelectedNode() != null;

        public string[] BatchCommand => new[] { "frame", "properties" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            ISVNode node = SelectedNode();
            return node == null ? new string[0] : new[] { node.ProjectHandle.ToString(), node.ObjectGuid.ToString() };
        }

        public void ExecuteBatch(string[] arguments)
        {
            ISVNode node = SelectedNode();
            int nProjectHandle = node?.ProjectHandle ?? -1;
            Guid objectGuid = node?.ObjectGuid ?? Guid.Empty;
            if (arguments != null && arguments.Length >= 2 && (!int.TryParse(arguments[0], out nProjectHandle) || !Guid.TryParse(arguments[1], out objectGuid)))
            {
                throw new BatchExecutionException(BatchCommand, "Object not existing");
            }
            if (!SystemInstances.ObjectMgr.ExistsObject(nProjectHandle, objectGuid))
            {
                throw new BatchExecutionException(BatchCommand, "Object not existing");
            }
            using (var dialog = new HostPropertiesDialog())
            {
                dialog.SetObject(nProjectHandle, objectGuid);
                dialog.Reload();
                if (dialog.PageCount == 0)
                {
                    SystemInstances.Engine.MessageService.Information("The object has no properties to edit.");
                    return;
                }
                dialog.ShowDialog(SystemInstances.FrameForm);
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            return true;
        }

        private static ISVNode SelectedNode()
        {
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            return project != null && project.SelectedSVNodes.Length == 1 ? project.SelectedSVNodes[0] : null;
        }
    }
}
