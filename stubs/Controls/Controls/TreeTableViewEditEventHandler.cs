// Stand-in for the host IDE platform: handles an in-place edit of a tree table cell.

namespace _3S.ElreVia.Controls.Controls
{
    public delegate void TreeTableViewEditEventHandler(object sender, TreeTableViewEditEventArgs e);
}
