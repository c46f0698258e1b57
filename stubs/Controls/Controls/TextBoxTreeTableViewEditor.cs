// Stand-in for the host IDE platform: the text box cell editor of a tree table; the value is the text.
using System;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public class TextBoxTreeTableViewEditor : ITreeTableViewEditor
    {
        public static ITreeTableViewEditor TextBox { get; } = new TextBoxTreeTableViewEditor();

        public Control BeginEdit(TreeTableViewNode node, int nColumnIndex, char cImmediate, ref bool bEditComplete)
        {
            return new TextBox { Text = cImmediate != '\0' ? cImmediate.ToString() : Convert.ToString(node.CellValues[nColumnIndex]) };
        }

        public object AcceptEdit(TreeTableViewNode node, Control control)
        {
            return control.Text;
        }

        public bool OneClickEdit(TreeTableViewNode node, int nColumnIndex)
        {
            return false;
        }
    }
}
