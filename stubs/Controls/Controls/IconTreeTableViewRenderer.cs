// Stand-in for the host IDE platform: draws the image a tree table cell holds, centred.
using System.Drawing;

namespace _3S.ElreVia.Controls.Controls
{
    public class IconTreeTableViewRenderer : ITreeTableViewRenderer
    {
        public void DrawCell(TreeTableViewNode node, int nModelColumnIndex, Graphics g)
        {
            Rectangle bounds = node.GetBounds(nModelColumnIndex, CellBoundsPortion.Content);
            if (node.CellValues[nModelColumnIndex] is Image image)
                g.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
        }
    }
}
