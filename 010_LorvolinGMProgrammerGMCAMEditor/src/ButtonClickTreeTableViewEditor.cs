/*
 * Supplies one shared tree-table cell editor that opens only on nodes whose first cell equals the
 * TrapezoidSetting resource text, returning an empty Control and marking the edit as already
 * complete.
 */
using System.Windows.Forms;
using _3S.ElreVia.Controls.Controls;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    public class ButtonClickTreeTableViewEditor : ITreeTableViewEditor
    {
        public static ITreeTableViewEditor Button
        {
            get { return button; }
        }

        public Control BeginEdit(TreeTableViewNode node, int nColumnIndex, char cImmediate, ref bool bEditComplete)
        {
            Control control = new Control();
            bEditComplete = true;
            // Only column 0 is compared, whichever nColumnIndex was clicked; bEditComplete is set
            // to true even when null is returned.
            if (node.CellValues[0].Equals(Resources.TrapezoidSetting))
                return control;
            else
                return null;
        }

        public object AcceptEdit(TreeTableViewNode node, Control control)
        {
            return true;
        }

        public bool OneClickEdit(TreeTableViewNode node, int nColumnIndex)
        {
            return true;
        }

        private static ITreeTableViewEditor button = new ButtonClickTreeTableViewEditor();
    }
}
