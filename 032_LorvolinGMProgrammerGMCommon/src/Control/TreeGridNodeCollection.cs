using System.Collections;
using System.Collections.Generic;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// ツリーグリッドビューのノードコレクション
    /// </summary>
    public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
    {
        private readonly List<TreeGridNode> list = new List<TreeGridNode>();
        private readonly TreeGridView grid;
        /// <summary>
        /// Null means this is the grid's top-level collection.
        /// </summary>
        private readonly TreeGridNode owner;

        internal TreeGridNodeCollection(TreeGridView grid, TreeGridNode owner)
        {
            this.grid = grid;
            this.owner = owner;
        }

        internal int Count
        {
            get { return list.Count; }
        }

        internal TreeGridNode this[int index]
        {
            get { return list[index]; }
        }

        /// <summary>
        /// セル値からノードを作成して末尾に追加する
        /// </summary>
        /// <param name="values">セル値（列順）</param>
        /// <returns>追加したノード</returns>
        public TreeGridNode Add(params object[] values)
        {
            // A new last child goes right after the final row of its previous sibling's subtree,
            // or right after the owner when there are no children yet.
            TreeGridNode previous = list.Count > 0 ? list[list.Count - 1].LastDescendant : owner;
            // An empty root collection inserts above the new-row placeholder when there is one
            // (NewRowIndex is -1 otherwise), or else at the end. For example, with 3 rows plus the
            // new row at index 3, the node goes to index 3.
            int rowIndex = previous != null ? previous.Index + 1 : grid.NewRowIndex >= 0 ? grid.NewRowIndex : grid.Rows.Count;

            TreeGridNode node = new TreeGridNode { Grid = grid, ParentNode = owner };
            node.CreateCells(grid, values);
            grid.Rows.Insert(rowIndex, node);
            // Set after Insert, once the row belongs to the grid. A node under a hidden or
            // collapsed owner starts hidden.
            node.Visible = owner == null || (owner.Visible && owner.IsExpanded);
            list.Add(node);
            grid.InvalidateRow(node.Index);
            if (owner != null)
            {
                // The owner's row is repainted because it may have just gained its first child.
                grid.InvalidateRow(owner.Index);
            }
            return node;
        }

        /// <summary>
        /// すべてのノードを（子孫ノードと共に）削除する
        /// </summary>
        public void Clear()
        {
            if (owner == null)
            {
                // The root collection owns every row, so clearing the grid also removes every
                // descendant.
                grid.Rows.Clear();
            }
            else
            {
                foreach (TreeGridNode node in list)
                {
                    // Removes the whole subtree depth first before the node's own row. The loop
                    // only removes grid rows and does not change the list.
                    node.Nodes.Clear();
                    grid.Rows.Remove(node);
                }
            }
            list.Clear();
        }

        public IEnumerator<TreeGridNode> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
