using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// ツリーグリッドビューの行（ノード）
    /// </summary>
    public class TreeGridNode : DataGridViewRow
    {
        /// <summary>
        /// Stays null until Nodes is read. HasChildren and UpdateChildrenVisible check it so they
        /// do not create an empty collection.
        /// </summary>
        private TreeGridNodeCollection nodes;

        internal TreeGridView Grid { get; set; }

        internal TreeGridNode ParentNode { get; set; }

        internal bool IsExpanded { get; private set; }

        public int RowIndex => Index;

        internal int Level
        {
            get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
        }

        internal bool HasChildren
        {
            get { return nodes != null && nodes.Count > 0; }
        }

        /// <summary>
        /// 子ノード
        /// </summary>
        public TreeGridNodeCollection Nodes
        {
            // Created on first access with the current Grid, which the collection keeps. Grid must
            // be set before Nodes is first read.
            get { return nodes ?? (nodes = new TreeGridNodeCollection(Grid, this)); }
        }

        /// <summary>
        /// 最後の子孫ノード（子孫がなければ自身）
        /// </summary>
        internal TreeGridNode LastDescendant
        {
            // Descendants occupy the rows directly after their parent, so the last row of this
            // subtree is found through the last child. For example, A with child B, where B has
            // child C, gives C.
            get { return HasChildren ? nodes[nodes.Count - 1].LastDescendant : this; }
        }

        internal void Expand()
        {
            IsExpanded = true;
            UpdateChildrenVisible();
        }

        internal void Collapse()
        {
            // DataGridView cannot hide the row holding the current cell. If that row is a
            // descendant of this node, the current cell first moves to the same column on this
            // node.
            if (Grid?.CurrentRow is TreeGridNode current && current != this && current.IsDescendantOf(this))
            {
                Grid.CurrentCell = Cells[Grid.CurrentCell.ColumnIndex];
            }
            // The flag is set before the refresh because UpdateChildrenVisible reads it.
            IsExpanded = false;
            UpdateChildrenVisible();
        }

        private bool IsDescendantOf(TreeGridNode node)
        {
            // Starts at the parent, so a node is never its own descendant.
            for (TreeGridNode parent = ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (parent == node)
                {
                    return true;
                }
            }
            return false;
        }

        private void UpdateChildrenVisible()
        {
            if (nodes == null)
            {
                return;
            }
            foreach (TreeGridNode child in nodes)
            {
                // A child is shown only when this row is visible and expanded. Recursion hides the
                // whole subtree under a collapsed ancestor, but keeps each descendant's own
                // IsExpanded, so expanding again restores the earlier layout.
                child.Visible = Visible && IsExpanded;
                child.UpdateChildrenVisible();
            }
        }
    }
}
