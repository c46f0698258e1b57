// Stand-in for the host IDE platform: the device catalogue control: the installed device descriptions that its filter and its allowed devices let through, one row each, to select,
// grouped by category under the registered device categories whose numbers they name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Collections;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{44A69FDB-155B-40F1-A6E5-96A3EBE8B3F5}")]
    public class HostDeviceCatalogue : UserControl, IDeviceCatalogue8
    {
        private readonly TreeTableView devicesView = new TreeTableView { Name = "_devicesView", Dock = DockStyle.Fill };
        private readonly TreeView devices = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly CheckBox groupByCategory = new CheckBox { Text = "Group by category", AutoSize = true, Checked = true };
        private bool bShowing;

        public HostDeviceCatalogue()
        {
            var options = new FlowLayoutPanel { Name = "flowLayoutPanel1", Dock = DockStyle.Bottom, Height = 28 };
            options.Controls.Add(groupByCategory);
            options.Controls.Add(new CheckBox { Text = "Display all versions", AutoSize = true });
            options.Controls.Add(new CheckBox { Text = "Display outdated versions", AutoSize = true });
            groupByCategory.CheckedChanged += (s, e) => EndUpdate();
            devices.AfterExpand += (s, e) =>
            {
                if (!bShowing)
                    ((TreeTableViewNode)e.Node.Tag).Expand();
            };
            devices.AfterCollapse += (s, e) =>
            {
                if (!bShowing)
                    ((TreeTableViewNode)e.Node.Tag).Collapse();
            };
            devices.AfterSelect += (s, e) =>
            {
                if (bShowing)
                    return;
                devicesView.SelectedNodes.Clear();
                devicesView.SelectedNodes.Add((TreeTableViewNode)e.Node.Tag);
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            };
            devices.NodeMouseDoubleClick += (s, e) =>
            {
                if (e.Node.Tag is DeviceDescriptionNode)
                    CatalogueTreeDoubleClick?.Invoke(this, EventArgs.Empty);
            };
            devicesView.Controls.Add(devices);
            Controls.Add(devicesView);
            Controls.Add(options);
            Controls.Add(new TextBox { Name = "_tbSearch", Dock = DockStyle.Top });
            Controls.Add(new ComboBox { Name = "_vendorComboBox", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList });
            Controls.Add(new Label { Name = "_vendorLabel", Text = "Vendor:", Dock = DockStyle.Top });
        }

        public event EventHandler SelectionChanged;

        public event EventHandler CatalogueTreeDoubleClick;

        public Control Control => this;

        public IDeviceDescription SelectedDevice => devicesView.SelectedNodes.Count == 1 ? (devicesView.SelectedNodes[0] as DeviceDescriptionNode)?.DeviceDescription : null;

        public IDeviceIdentification[] SelectedDeviceIds
        {
            get => devicesView.SelectedNodes.OfType<DeviceDescriptionNode>().Select(n => n.DeviceDescription.DeviceIdentification).ToArray();
            set
            {
                foreach (DeviceDescriptionNode node in AllNodes(devicesView.Nodes).OfType<DeviceDescriptionNode>())
                {
                    node.Selected = value != null && value.Contains(node.DeviceDescription.DeviceIdentification);
                }
                ShowNodes();
            }
        }

        public IDeviceIdentification Context { get; set; }

        public IDeviceIdentification[] AllowOnly { get; set; }

        public AddDeviceContext AddDeviceContext { get; set; }

        public IDeviceCatalogueFilter Filter { get; set; }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        /// <summary>Lists the descriptions shown in the catalogue that pass the filter and, where devices are named as the only ones allowed, are among them;
        /// grouped by category, each stands below the first registered category whose number it names, a top-level category (no parent) or one below its parent.</summary>
        public void EndUpdate()
        {
            bool bHadSelection = devicesView.SelectedNodes.Count > 0;
            devicesView.SelectedNodes.Clear();
            devicesView.Nodes.Clear();
            IDeviceCategory[] categories = groupByCategory.Checked ? ComponentManager.Singleton.CreateInstances<IDeviceCategory>().ToArray() : new IDeviceCategory[0];
            var categoryNodes = new Dictionary<IDeviceCategory, TreeTableViewNode>();
            TreeTableViewNode CategoryNode(IDeviceCategory category)
            {
                if (!categoryNodes.TryGetValue(category, out TreeTableViewNode node))
                {
                    IDeviceCategory parent = categories.FirstOrDefault(c => TypeGuidAttribute.FromObject(c)?.Guid == category.ParentDeviceCategory);
                    node = parent == null ? new DefinedDeviceCategoryNode(category) : new SubCategoryNode(category);
                    categoryNodes[category] = node;
                    (parent == null ? devicesView.Nodes : CategoryNode(parent).Nodes).Add(node);
                }
                return node;
            }
            foreach (HostDeviceDescription description in HostDeviceRepository.Descriptions.Where(d => !d.HideInCatalogue
                && (Filter == null || Filter.Match(d))
                && (AllowOnly == null || AllowOnly.Length == 0 || AllowOnly.Any(a => a != null && a.Type == d.DeviceIdentification.Type
                    && string.Equals(a.Id, d.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)))))
            {
                IDeviceCategory category = categories.FirstOrDefault(c => description.DeviceInfo.Categories.Contains(c.Category));
                (category == null ? devicesView.Nodes : CategoryNode(category).Nodes).Add(new DeviceDescriptionNode(description));
            }
            ShowNodes();
            ResumeLayout();
            if (bHadSelection)
                SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Shows the rows again when the catalogue is shown: the dialog that holds it may have expanded, collapsed, selected or removed rows since they were listed.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                ShowNodes();
        }

        /// <summary>Shows the catalogue's rows in its tree, expanded and selected as they are.</summary>
        private void ShowNodes()
        {
            bShowing = true;
            devices.BeginUpdate();
            devices.Nodes.Clear();
            ShowNodes(devicesView.Nodes, devices.Nodes);
            devices.EndUpdate();
            bShowing = false;
        }

        private void ShowNodes(TreeTableViewNodeCollection nodes, TreeNodeCollection treeNodes)
        {
            foreach (TreeTableViewNode node in nodes)
            {
                TreeNode treeNode = treeNodes.Add(string.Join("   ", node.CellValues.Select(Convert.ToString).Where(v => v.Length > 0)));
                treeNode.Tag = node;
                ShowNodes(node.Nodes, treeNode.Nodes);
                if (node.Expanded)
                    treeNode.Expand();
                if (node.Selected)
                    devices.SelectedNode = treeNode;
            }
        }

        private static IEnumerable<TreeTableViewNode> AllNodes(TreeTableViewNodeCollection nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }

        public IDeviceCatalogueFilter CreateChildConnectorFilter(string[] interfaces)
        {
            return new HostChildConnectorFilter(interfaces);
        }
    }
}
