// Stand-in for the host IDE platform: edits the cells of a tree table column.
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public interface ITreeTableViewEditor
    {
        /// <summary>
        /// The control to edit the cell in, or null for no edit; bEditComplete set means the
        /// value is taken at once, without showing the control.
        /// </summary>
        Control BeginEdit(TreeTableViewNode node, int nColumnIndex, char cImmediate, ref bool bEditComplete);

        object AcceptEdit(TreeTableViewNode node, Control control);

        /// <summary>True when a single click on the cell starts the edit.</summary>
        bool OneClickEdit(TreeTableViewNode node, int nColumnIndex);
    }
}
