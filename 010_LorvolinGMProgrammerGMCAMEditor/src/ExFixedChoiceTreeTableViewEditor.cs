using System.Collections;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Controls;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// Choice of a segment type in the segment table. The unknown type is not offered, as
    /// FixedChoiceTreeTableViewRenderer does not show it; the value handed on is still the index
    /// into the full list of segment types the cell values refer to.
    /// </summary>
    public class ExFixedChoiceTreeTableViewEditor : FixedChoiceTreeTableViewEditor
    {
        private readonly ArrayList _allItems;

        public ExFixedChoiceTreeTableViewEditor(string[] items) : base(Offered(items))
        {
            _allItems = new ArrayList(items);
        }

        private static ICollection Offered(string[] items)
        {
            var offered = new ArrayList(items);
            offered.Remove(Common.SEGMENTTYPEOFUNKNOWN);
            return offered;
        }

        public override Control BeginEdit(TreeTableViewNode node, int nColumnIndex, char cImmediate, ref bool bEditComplete)
        {
            var comboBox = (ComboBox)base.BeginEdit(node, nColumnIndex, cImmediate, ref bEditComplete);
            object value = node.CellValues[nColumnIndex];
            comboBox.SelectedIndex = Items.IndexOf(value is int nIndex && nIndex >= 0 && nIndex < _allItems.Count ? _allItems[nIndex] : value);
            return comboBox;
        }

        public override object AcceptEdit(TreeTableViewNode node, Control control)
        {
            object item = ((ComboBox)control).SelectedItem;
            return item == null ? -1 : _allItems.IndexOf(item);
        }
    }
}
