// Stand-in for the host IDE platform: the icon-and-label cell renderer of a tree table and its text colours.
using System.Drawing;

namespace _3S.ElreVia.Controls.Controls
{
    public class IconLabelTreeTableViewRenderer : LabelTreeTableViewRenderer
    {
        public IconLabelTreeTableViewRenderer(bool bPathEllipses)
            : base(bPathEllipses)
        {
        }

        public override void DrawCell(TreeTableViewNode node, int nColumnIndex, Graphics g)
        {
            DrawText(node, nColumnIndex, g, GetForeColorBrush(node, nColumnIndex));
        }

        protected virtual Brush GetForeColorBrush(TreeTableViewNode node, int nColumnIndex)
        {
            return SystemBrushes.WindowText;
        }

        protected Brush GetReadOnlyForeColorBrush(TreeTableViewNode node, int nColumnIndex)
        {
            return SystemBrushes.GrayText;
        }
    }
}
