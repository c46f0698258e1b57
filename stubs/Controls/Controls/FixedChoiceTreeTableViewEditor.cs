// Stand-in for the host IDE platform: edits a tree table cell by a choice from a fixed list; the value is the index of the choice.
using System.Collections;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public class FixedChoiceTreeTableViewEditor : ITreeTableViewEditor
    {
        public FixedChoiceTreeTableViewEditor(ICollection items)
        {
            Items = new ArrayList(items);
        }

        protected ArrayList Items { get; }

        public virtual Control BeginEdit(TreeTableViewNode node, int nColumnIndex, char cImmediate, ref bool bEditComplete)
        {
            var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox.Items.AddRange(Items.ToArray());
            object value = node.CellValues[nColumnIndex];
            comboBox.SelectedIndex = value is int nIndex && nIndex < Items.Count ? nIndex : Items.IndexOf(value);
            return comboBox;
        }

        public virtual object AcceptEdit(TreeTableViewNode node, Control control)
        {
            return ((ComboBox)control).SelectedIndex;
        }

        public bool OneClickEdit(TreeTableViewNode node, int nColumnIndex)
        {
            return false;
        }
    }
}
