// Stand-in for the host IDE platform: a navigator view: the objects of the primary project (none once it is closed) (not the hidden ones) as a plain tree, each node shown and labelled as the registered navigator extensions say; the node selected in it is the project's selection. It carries out Edit > Cut, Copy, Paste and Delete on that node, moves a node dragged onto another as the drag-and-drop interception allows, shows the commands of a context menu on a right click and asks its add-object filters which object factories Project > Add Object offers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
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
            tree.NodeMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    tree.SelectedNode = e.Node;
                    SystemInstances.Engine.Frame.DisplayContextMenu(Guid.Empty, null, null, tree, e.Location);
                }
            };
            tree.AllowDrop = true;
            tree.ItemDrag += (s, e) => tree.DoDragDrop(new DataObject(typeof(Guid).FullName, ((TreeNode)e.Item).Tag), DragDropEffects.Move);
            tree.DragOver += (s, e) => e.Effect = DropEffect(e);
            tree.DragDrop += (s, e) => Drop(e);
            SystemInstances.ObjectMgr.ObjectAdded += (s, e) => Fill();
            SystemInstances.ObjectMgr.ObjectRemoved += (s, e) => Fill();
            SystemInstances.ObjectMgr.ObjectModified += (s, e) => Fill();
            SystemInstances.Engine.Projects.PrimaryProjectSwitched += (oldProject, newProject) => Fill();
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
            bool bSelected = SelectedGuid != Guid.Empty;
            return commandGuid == Guids.EditDelete || commandGuid == Guids.EditCopy || commandGuid == Guids.EditCut
                ? bSelected
                : commandGuid == Guids.EditPaste && bSelected && ObjectManager.CanPaste;
        }

        public void ExecuteStandardCommand(Guid commandGuid)
        {
            int nProjectHandle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
            Guid selected = SelectedGuid;
            if (commandGuid == Guids.EditCopy || commandGuid == Guids.EditCut)
            {
                ObjectManager.CopyNodes(nProjectHandle, new[] { selected });
            }
            if (commandGuid == Guids.EditDelete || commandGuid == Guids.EditCut)
            {
                SystemInstances.ObjectMgr.RemoveObject(nProjectHandle, selected);
            }
            if (commandGuid == Guids.EditPaste)
            {
                ObjectManager.PasteNodes(nProjectHandle, selected);
            }
        }

        /// <summary>Whether each of the add-object filters hooked to this navigator lets it offer the factory.</summary>
        internal bool AcceptsFactory(IObjectFactory factory)
        {
            return AddObjectFilterCallback == null || AddObjectFilterCallback.GetInvocationList().Cast<AddObjectFilterCallback>().All(filter => filter(this, factory, null));
        }

        private static HostObjectManager ObjectManager => (HostObjectManager)SystemInstances.ObjectMgr;

        private Guid SelectedGuid => tree.SelectedNode?.Tag is Guid objectGuid ? objectGuid : Guid.Empty;

        private DragDropEffects DropEffect(DragEventArgs e)
        {
            TreeNode target = tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y)));
            return target?.Tag is Guid targetGuid && e.Data.GetDataPresent(typeof(Guid).FullName) && !targetGuid.Equals(e.Data.GetData(typeof(Guid).FullName))
                ? ObjectManager.DragOver(targetGuid, e.Data, DragDropEffects.Move)
                : DragDropEffects.None;
        }

        private void Drop(DragEventArgs e)
        {
            if (DropEffect(e) != DragDropEffects.None)
            {
                int nProjectHandle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
                IStructuredView view = SystemInstances.ObjectMgr.GetStructuredView(nProjectHandle, StructuredViewGuid);
                var target = (Guid)tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y))).Tag;
                view.GetNode((Guid)e.Data.GetData(typeof(Guid).FullName)).MoveObject(view.GetNode(target));
                Fill();
            }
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
            var extensions = ComponentManager.Singleton.CreateInstances<INavigatorControlExtension>().ToList();
            Guid selected = SelectedGuid;
            tree.BeginUpdate();
            foreach (Guid objectGuid in objectGuids.Where(g => !subObjectGuids.Contains(g) && !typeof(IHiddenObject).IsAssignableFrom(objectManager.GetMetaObjectStub(project.Handle, g).ObjectType)))
            {
                Add(tree.Nodes, objectManager.GetMetaObjectStub(project.Handle, objectGuid), extensions);
            }
            tree.ExpandAll();
            tree.SelectedNode = Find(tree.Nodes, selected);
            tree.EndUpdate();
        }

        // A node an extension filters out is not shown, nor are the nodes below it.
        private void Add(TreeNodeCollection nodes, IMetaObjectStub stub, List<INavigatorControlExtension> extensions)
        {
            if (!extensions.All(x => x.GetAdditionalFilterCallback(this)?.Invoke(this, stub, null) ?? true))
            {
                return;
            }
            string stText = stub.Name;
            Color foreColor = tree.ForeColor, backColor = tree.BackColor;
            FontStyle fontStyle = FontStyle.Regular;
            Icon[] decoratingIcons = new Icon[0];
            extensions.ForEach(x => x.GetAdditionalRenderingCallback(this)?.Invoke(this, stub, null, ref stText, ref foreColor, ref backColor, ref fontStyle, ref decoratingIcons));
            TreeNode node = nodes.Add(stText);
            node.Tag = stub.ObjectGuid;
            node.ForeColor = foreColor;
            node.BackColor = backColor;
            foreach (Guid sub in stub.SubObjectGuids)
            {
                Add(node.Nodes, SystemInstances.ObjectMgr.GetMetaObjectStub(stub.ProjectHandle, sub), extensions);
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
