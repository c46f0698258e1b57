// Stand-in for the host IDE platform: the window of Project > Compare: a compare view that is a control is shown as it is; the generic compare view shows its two trees side by side, each node that differs from the node at its place on the other side (or has none there) in red.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.Host
{
    public class HostCompareWindow : Form
    {
        public HostCompareWindow(IEmbeddedDiffViewer viewer, string stObjectName)
        {
            Text = "Compare " + stObjectName;
            Size = new Size(1000, 650);
            StartPosition = FormStartPosition.CenterParent;
            var close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(close);
            CancelButton = close;
            if (viewer is Control control)
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
                control.BringToFront();
                return;
            }
            var view = (HostGenericDiffView)viewer;
            var split = new SplitContainer { Dock = DockStyle.Fill };
            Controls.Add(split);
            split.BringToFront();
            split.SplitterDistance = ClientSize.Width / 2;
            AddTree(split.Panel1, "leftTree", view.LeftLabel, view.LeftTree, view.RightTree);
            AddTree(split.Panel2, "rightTree", view.RightLabel, view.RightTree, view.LeftTree);
        }

        private static void AddTree(Control panel, string stName, string stLabel, IDiffGenericNode tree, IDiffGenericNode other)
        {
            var treeView = new TreeView { Name = stName, Dock = DockStyle.Fill, HideSelection = false };
            if (tree != null)
            {
                treeView.Nodes.Add(NodeOf(tree, other));
            }
            treeView.ExpandAll();
            panel.Controls.Add(treeView);
            panel.Controls.Add(new Label { Text = stLabel, Dock = DockStyle.Top, AutoEllipsis = true });
        }

        private static TreeNode NodeOf(IDiffGenericNode node, IDiffGenericNode other)
        {
            var treeNode = new TreeNode(node.Text ?? string.Empty);
            if (other == null || other.Text != node.Text)
            {
                treeNode.ForeColor = Color.Red;
            }
            treeNode.Nodes.AddRange(node.Children.Select((child, i) => NodeOf(child, other != null && i < other.Children.Count ? other.Children[i] : null)).ToArray());
            return treeNode;
        }
    }
}
