using System;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// 全展開／全折り畳みボタン付きのツリーグリッドビュー
    /// </summary>
    public class TreeGridVewEx : UserControl, ITreeGridView
    {
        private readonly Panel pnlHeader = new Panel();
        private readonly Button btnOpen = new Button();
        private readonly Button btnClose = new Button();
        private bool headerVisible = true;
        private bool btnOpenVisible = true;
        private bool btnCloseVisible = true;

        public TreeGridVewEx()
        {
            TreeGridView = new TreeGridView { Dock = DockStyle.Fill };
            // Re-raised with this control as the sender rather than the inner grid.
            TreeGridView.SelectionChanged += (sender, e) => TreeGridViewSelectionChanged?.Invoke(this, e);

            btnOpen.Text = "+";
            btnOpen.Size = new System.Drawing.Size(24, 22);
            btnOpen.Location = new System.Drawing.Point(2, 2);
            btnOpen.Click += (sender, e) => ControlAllNodes(CtrNode.Expand);
            btnClose.Text = "-";
            btnClose.Size = new System.Drawing.Size(24, 22);
            btnClose.Location = new System.Drawing.Point(28, 2);
            btnClose.Click += (sender, e) => ControlAllNodes(CtrNode.Collapse);

            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Height = 26;
            pnlHeader.Controls.Add(btnOpen);
            pnlHeader.Controls.Add(btnClose);

            Controls.Add(TreeGridView);
            // WinForms docks the last added control first. The header therefore takes the top
            // strip and the Fill grid takes the rest. Reversing these two calls would let the grid
            // cover the header.
            Controls.Add(pnlHeader);
        }

        public event EventHandler TreeGridViewSelectionChanged;

        public TreeGridView TreeGridView { get; }

        public bool HeaderVisible
        {
            get { return headerVisible; }
            // The flag is kept separately because Control.Visible reads false while this control
            // itself is not shown, and the getter would then lose the set value.
            set { headerVisible = value; pnlHeader.Visible = value; }
        }

        public bool BtnOpenVisible
        {
            get { return btnOpenVisible; }
            set { btnOpenVisible = value; btnOpen.Visible = value; }
        }

        public bool BtnCloseVisible
        {
            get { return btnCloseVisible; }
            set { btnCloseVisible = value; btnClose.Visible = value; }
        }

        public bool AllowUserToResizeColumns
        {
            get { return TreeGridView.AllowUserToResizeColumns; }
            set { TreeGridView.AllowUserToResizeColumns = value; }
        }

        public bool AllowUserToResizeRows
        {
            get { return TreeGridView.AllowUserToResizeRows; }
            set { TreeGridView.AllowUserToResizeRows = value; }
        }

        public DataGridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get { return TreeGridView.AutoSizeColumnsMode; }
            set { TreeGridView.AutoSizeColumnsMode = value; }
        }

        public DataGridViewAutoSizeRowsMode AutoSizeRowsMode
        {
            get { return TreeGridView.AutoSizeRowsMode; }
            set { TreeGridView.AutoSizeRowsMode = value; }
        }

        public bool ColumnHeadersVisible
        {
            get { return TreeGridView.ColumnHeadersVisible; }
            set { TreeGridView.ColumnHeadersVisible = value; }
        }

        public bool MultiSelect
        {
            get { return TreeGridView.MultiSelect; }
            set { TreeGridView.MultiSelect = value; }
        }

        public bool RowHeadersVisible
        {
            get { return TreeGridView.RowHeadersVisible; }
            set { TreeGridView.RowHeadersVisible = value; }
        }

        public DataGridViewSelectionMode SelectionMode
        {
            get { return TreeGridView.SelectionMode; }
            set { TreeGridView.SelectionMode = value; }
        }

        /// <summary>
        /// ノードとその子孫をすべて展開または折り畳む
        /// </summary>
        public void ControlNode(TreeGridNode node, CtrNode type)
        {
            // Children are handled before the node. The node's own Expand or Collapse then
            // recomputes visibility for its whole subtree, so the final state depends only on the
            // top call. On collapse, the current cell climbs out of each level before that level
            // is hidden.
            foreach (TreeGridNode child in node.Nodes)
            {
                ControlNode(child, type);
            }
            if (type == CtrNode.Expand)
            {
                node.Expand();
            }
            else
            {
                node.Collapse();
            }
            // The node's row is repainted to show its new expanded or collapsed state.
            TreeGridView.InvalidateRow(node.Index);
        }

        private void ControlAllNodes(CtrNode type)
        {
            // Only top-level nodes are visited here; ControlNode recurses into the rest.
            foreach (TreeGridNode node in TreeGridView.Nodes)
            {
                ControlNode(node, type);
            }
        }
    }
}
