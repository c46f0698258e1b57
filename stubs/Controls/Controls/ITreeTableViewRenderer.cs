// Stand-in for the host IDE platform: draws the cells of a tree table column.
using System.Drawing;

namespace _3S.ElreVia.Controls.Controls
{
    public interface ITreeTableViewRenderer
    {
        void DrawCell(TreeTableViewNode node, int nModelColumnIndex, Graphics g);
    }
}
