// Stand-in for the host IDE platform: edits a tree table cell by choosing one of a list of items with icons;
// the chosen item's tag is the cell's new value.
using System.Collections.Generic;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public class IconComboBoxTreeTableViewEditor : ITreeTableViewEditor
    {
        public IconComboBoxTreeTableViewEditor(List<IconComboBoxItem> items)
        {
            Items = items.ToArray();
        }

        public IconComboBoxItem[] Items { get; set; }

        public virtual Control BeginEdit(TreeTableViewNode node, int nColumnIndex, char cImmediate, ref bool bEditComplete)
        {
            var comboBox = new IconComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DrawMode = DrawMode.OwnerDrawFixed };
            comboBox.Items.AddRange(Items);
            comboBox.SelectedIndex = GetIndexToSelect(node.CellValues[nColumnIndex]);
            bEditComplete = false;
            return comboBox;
        }

        public virtual object AcceptEdit(TreeTableViewNode node, Control control)
        {
            return ((control as ComboBox)?.SelectedItem as IconComboBoxItem)?.Tag;
        }

        public bool OneClickEdit(TreeTableViewNode node, int nColumnIndex)
        {
            return false;
        }

        public virtual int GetIndexToSelect(object value)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                if (Equals(Items[i].Tag, value) || Items[i].Text == value?.ToString())
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
