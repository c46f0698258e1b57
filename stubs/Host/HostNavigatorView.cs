// Stand-in for the host IDE platform: a navigator view: the objects of the primary project (not the hidden ones) as a plain tree; the node selected in it is the project's selection.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.NavigatorControl;

namespace _3S.ElreVia.Host
{
    public class HostNavigatorView : UserControl, IView, INavigatorControl7
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };

        public HostNavigatorView(Guid structuredViewGuid, string stCaption)
        {
            StructuredViewGuid = structuredViewGuid;
            Caption = stCaption;
            Controls.Add(tree);
            tree.AfterSelect += (s, e) => Select(e.Node);
            SystemInstances.ObjectMgr.ObjectAdded += (s, e) => Fill();
            SystemInstances.ObjectMgr.ObjectRemoved += (s, e) => Fill();
            Fill();
        }

        public event AddObjectFilterCallback AddObjectFilterCallback;

        public Guid StructuredViewGuid { get; }

        public Control Control => this;

        public Control[] Panes => new Control[] { tree };

        public string Caption { get; }

        public string Description => Caption;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public DockingPosition DefaultDockingPosition => DockingPosition.Left;

        public DockingPosition PossibleDockingPositions => DockingPosition.Left;

        public bool CanExecuteStandardCommand(Guid commandGuid)
        {
            return false;
        }

        public void ExecuteStandardCommand(Guid commandGuid)
        {
        }

        public void UpdateNodes(Guid[] objectGuids)
        {
            Fill();
        }

        public void Expand(Guid objectGuid)
        {
            Find(tree.Nodes, objectGuid)?.Expand();
        }

        /// <summary>The node the user selects becomes the selection of the primary project, which the commands act on.</summary>
        private static void Select(TreeNode node)
        {
            if (SystemInstances.Engine.Projects.PrimaryProject is HostProject project && node?.Tag is Guid objectGuid)
            {
                project.SelectedSVNodes = new[] { SystemInstances.ObjectMgr.GetStructuredView(project.Handle, Guid.Empty).GetNode(objectGuid) };
            }
        }

        private void Fill()
        {
            tree.Nodes.Clear();
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            if (project == null)
            {
                return;
            }
            IObjectManager objectManager = SystemInstances.ObjectMgr;
            Guid[] objectGuids = objectManager.GetAllObjects(project.Handle);
            var subObjectGuids = objectGuids.SelectMany(g => objectManager.GetMetaObjectStub(project.Handle, g).SubObjectGuids).ToList();
            foreach (Guid objectGuid in objectGuids.Where(g => !subObjectGuids.Contains(g) && !typeof(IHiddenObject).IsAssignableFrom(objectManager.GetMetaObjectStub(project.Handle, g).ObjectType)))
            {
                Add(tree.Nodes, objectManager.GetMetaObjectStub(project.Handle, objectGuid));
            }
        }

        private static void Add(TreeNodeCollection nodes, IMetaObjectStub stub)
        {
            TreeNode node = nodes.Add(stub.Name);
            node.Tag = stub.ObjectGuid;
            foreach (Guid sub in stub.SubObjectGuids)
            {
                Add(node.Nodes, SystemInstances.ObjectMgr.GetMetaObjectStub(stub.ProjectHandle, sub));
            }
        }

        private static TreeNode Find(TreeNodeCollection nodes, Guid objectGuid)
        {
            foreach (TreeNode node in nodes)
            {
                if (objectGuid.Equals(node.Tag))
                {
                    return node;
                }
                TreeNode found = Find(node.Nodes, objectGuid);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
