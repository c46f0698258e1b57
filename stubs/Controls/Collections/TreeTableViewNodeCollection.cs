// Stand-in for the host IDE platform: the nodes (or the selected nodes) of a tree table control.
using System.Collections.ObjectModel;
using _3S.ElreVia.Controls.Controls;

namespace _3S.ElreVia.Controls.Collections
{
    public class TreeTableViewNodeCollection : Collection<TreeTableViewNode>
    {
        private readonly TreeTableView view;

        internal TreeTableViewNodeCollection(TreeTableView view)
        {
            this.view = view;
        }

        protected override void InsertItem(int index, TreeTableViewNode item)
        {
            base.InsertItem(index, item);
            item.View = view;
        }
    }
}
