// Stand-in for the host IDE platform: a row of the tree table control with its cell values.

using _3S.ElreVia.Controls.Collections;

namespace _3S.ElreVia.Controls.Controls
{
    public class TreeTableViewNode : ITreeTableNode
    {
        public TreeTableViewNode(params object[] cellValues)
        {
            CellValues = cellValues;
        }

        public object[] CellValues { get; }

        /// <summary>The node of the view's model this row shows, if the view has a model.</summary>
        internal ITreeTableNode ModelNode { get; set; }

        public System.Drawing.Rectangle GetBounds(int nColumnIndex, CellBoundsPortion portion)
        {
            return View == null ? System.Drawing.Rectangle.Empty : View.GetCellBounds(this, nColumnIndex);
        }

        public System.Drawing.Rectangle Bounds => View == null ? System.Drawing.Rectangle.Empty : View.GetRowBounds(this);

        /// <summary>Ends the edit of this row's cell, if it is the one being edited; bAccept hands the value on.</summary>
        public void EndEdit(int nColumnIndex, bool bAccept)
        {
            View?.EndEdit(this, nColumnIndex, bAccept);
        }

        public TreeTableView View { get; internal set; }

        private TreeTableViewNodeCollection nodes;

        public TreeTableViewNodeCollection Nodes => nodes ?? (nodes = new TreeTableViewNodeCollection(View));

        public bool Expanded { get; private set; }

        public bool Selected
        {
            get => View != null && View.SelectedNodes.Contains(this);
            set
            {
                if (View == null || value == Selected)
                    return;
                if (value)
                    View.SelectedNodes.Add(this);
                else
                    View.SelectedNodes.Remove(this);
            }
        }

        public void Expand()
        {
            Expanded = true;
        }

        public void Collapse()
        {
            Expanded = false;
        }

        public void ExpandAll()
        {
            Expand();
            foreach (TreeTableViewNode node in Nodes)
                node.ExpandAll();
        }

        public void Focus(int nColumnIndex, bool bSelect)
        {
            if (bSelect)
                Selected = true;
        }

        public object GetValue(int nColumnIndex)
        {
            return CellValues[nColumnIndex];
        }

        public bool IsEditable(int nColumnIndex)
        {
            return View != null && !View.ReadOnly;
        }

        public void SetValue(int nColumnIndex, object value)
        {
            CellValues[nColumnIndex] = value;
        }

        public int ChildCount => Nodes.Count;

        public ITreeTableNode GetChild(int nIndex) => Nodes[nIndex];

        public int GetIndex(ITreeTableNode node) => node is TreeTableViewNode viewNode ? Nodes.IndexOf(viewNode) : -1;

        public void SwapChildren(int nIndex1, int nIndex2)
        {
            TreeTableViewNode node = Nodes[nIndex1];
            Nodes[nIndex1] = Nodes[nIndex2];
            Nodes[nIndex2] = node;
        }

        public void Remove()
        {
            View?.SelectedNodes.Remove(this);
            View?.Nodes.Remove(this);
            View = null;
        }
    }
}
