// Stand-in for the host IDE platform: a tree table cell that acts on one click on its icon (the value handed on is true).
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public class IconClickTreeTableViewEditor : ITreeTableViewEditor
    {
        public static ITreeTableViewEditor Icon { get; } = new IconClickTreeTableViewEditor();

        public Control BeginEdit(TreeTableViewNode node, int nColumnIndex, char cImmediate, ref bool bEditComplete)
        {
            bEditComplete = true;
            return new Control();
        }

        public object AcceptEdit(TreeTableViewNode node, Control control)
        {
            return true;
        }

        public bool OneClickEdit(TreeTableViewNode node, int nColumnIndex)
        {
            return true;
        }
    }
}
