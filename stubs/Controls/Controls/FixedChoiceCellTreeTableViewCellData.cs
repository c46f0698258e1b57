// Stand-in for the host IDE platform: the cell data of a tree table cell with a fixed list of choices.
using System.Collections;

namespace _3S.ElreVia.Controls.Controls
{
    public class FixedChoiceCellTreeTableViewCellData
    {
        public FixedChoiceCellTreeTableViewCellData(int nSelectedIndex, IList items)
        {
            SelectedIndex = nSelectedIndex;
            Items = items;
        }

        public int SelectedIndex { get; }

        public IList Items { get; }
    }
}
