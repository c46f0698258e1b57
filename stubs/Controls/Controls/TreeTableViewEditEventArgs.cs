// Stand-in for the host IDE platform: an in-place edit of a tree table cell.
using System.ComponentModel;

namespace _3S.ElreVia.Controls.Controls
{
    public class TreeTableViewEditEventArgs : CancelEventArgs
    {
        public TreeTableViewEditEventArgs(TreeTableViewNode node, int nColumnIndex, object value) { Node = node; ColumnIndex = nColumnIndex; Value = value; }
        public TreeTableViewNode Node { get; }
        public int ColumnIndex { get; }
        public object Value { get; }
    }
}
