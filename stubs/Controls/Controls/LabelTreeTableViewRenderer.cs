// Stand-in for the host IDE platform: the label cell renderer of a tree table (plain or path text).
using System.Drawing;

namespace _3S.ElreVia.Controls.Controls
{
    public class LabelTreeTableViewRenderer : ITreeTableViewRenderer
    {
        public static ITreeTableViewRenderer PathString { get; } = new LabelTreeTableViewRenderer(true);

        public LabelTreeTableViewRenderer(bool bPathEllipses)
        {
            PathEllipses = bPathEllipses;
        }

        public bool PathEllipses { get; }

        public virtual void DrawCell(TreeTableViewNode node, int nColumnIndex, Graphics g)
        {
            DrawText(node, nColumnIndex, g, SystemBrushes.WindowText);
        }

        protected void DrawText(TreeTableViewNode node, int nColumnIndex, Graphics g, Brush brush)
        {
            Rectangle bounds = node.GetBounds(nColumnIndex, CellBoundsPortion.Content);
            var format = new StringFormat { Trimming = PathEllipses ? StringTrimming.EllipsisPath : StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
            g.DrawString(ConvertToString(node.CellValues[nColumnIndex]), node.View.Font, brush, bounds, format);
        }

        protected virtual string ConvertToString(object value)
        {
            return value?.ToString() ?? string.Empty;
        }
    }
}
