// Stand-in for the host IDE platform: a row of the tree table control with its cell values.

namespace _3S.ElreVia.Controls.Controls
{
    public class TreeTableViewNode
    {
        public TreeTableViewNode(params object[] cellValues)
        {
            CellValues = cellValues;
        }

        public object[] CellValues { get; }

        internal TreeTableView View { get; set; }

        public void Remove()
        {
            View?.SelectedNodes.Remove(this);
            View?.Nodes.Remove(this);
            View = null;
        }
    }
}
