using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Controls;

namespace _3S.ElreVia.AlarmConfigurationEditors.Common.Renderer
{
    /// <summary>
    /// Draws a cell as text and marks it with a red corner when its value has a problem; the text
    /// of such a cell is red too.
    /// </summary>
    internal abstract class ProblemIndicatingTreeTableViewRenderer : IconLabelTreeTableViewRenderer
    {
        /// <summary>
        /// Length in pixels of both legs of the red triangle drawn in a problem cell's top-right
        /// corner.
        /// </summary>
        private const int MARKER_SIZE = 6;

        /// <summary>
        /// Floor for the width the text is cut to, so a very narrow cell still shows some text.
        /// </summary>
        private readonly int _iMinWidth;
        private readonly bool _bDisabled;
        private readonly Bitmap _icon;

        protected ProblemIndicatingTreeTableViewRenderer(int iMinWidth, bool bDisabled)
            : this(iMinWidth, bDisabled, null)
        {
        }

        protected ProblemIndicatingTreeTableViewRenderer(int iMinWidth, bool bDisabled, Bitmap icon)
            : base(false)
        {
            _iMinWidth = iMinWidth;
            _bDisabled = bDisabled;
            _icon = icon;
        }

        /// <summary>
        /// Called for both the text colour and the marker, so it may run twice for each cell drawn.
        /// </summary>
        protected abstract bool ExistsProblem(TreeTableViewNode node, int nColumnIndex);

        public override void DrawCell(TreeTableViewNode node, int nColumnIndex, Graphics g)
        {
            DrawCellProblemIndicating(node, nColumnIndex, g);
        }

        /// <summary>The text with the renderer's icon before it, and the problem marker if there is one.</summary>
        protected void DrawCellProblemIndicating(TreeTableViewNode node, int nColumnIndex, Graphics g)
        {
            // The icon is drawn square, with side equal to the row height, and the text starts
            // after it.
            Rectangle r = node.GetBounds(nColumnIndex, CellBoundsPortion.Content);
            int x = r.Left;
            if (_icon != null)
            {
                g.DrawImage(_icon, x, r.Top, r.Height, r.Height);
                x += r.Height;
            }
            // The brush is new on every call and owned here, so it is disposed right after
            // drawing.
            using (Brush brush = GetForeColorBrush(node, nColumnIndex))
            {
                g.DrawString(GetTruncatedText(node.View, node, nColumnIndex, r.Right - x), node.View.Font, brush, x, r.Top);
            }
            // The marker is drawn even for a disabled renderer, whose text is grey.
            if (ExistsProblem(node, nColumnIndex))
                g.FillPolygon(Brushes.Red, new[] { new Point(r.Right - MARKER_SIZE, r.Top), new Point(r.Right, r.Top), new Point(r.Right, r.Top + MARKER_SIZE) });
        }

        /// <summary>The cell's text, cut with an ellipsis to the width given (at least the renderer's minimum).</summary>
        protected string GetTruncatedText(TreeTableView view, TreeTableViewNode node, int nColumnIndex, int iWidth)
        {
            string stText = ConvertToString(node.CellValues[nColumnIndex]);
            iWidth = System.Math.Max(iWidth, _iMinWidth);
            if (TextRenderer.MeasureText(stText, view.Font).Width <= iWidth)
                return stText;
            // Drops one character at a time until the text plus "..." fits. If nothing fits, only
            // "..." is returned, even if that is wider than the cell.
            while (stText.Length > 0 && TextRenderer.MeasureText(stText + "...", view.Font).Width > iWidth)
                stText = stText.Substring(0, stText.Length - 1);
            return stText + "...";
        }

        protected override Brush GetForeColorBrush(TreeTableViewNode node, int nColumnIndex)
        {
            // Disabled wins over a problem, so disabled text is never red.
            if (_bDisabled)
                return new SolidBrush(SystemColors.GrayText);
            return ExistsProblem(node, nColumnIndex) ? new SolidBrush(Color.Red) : GetForeColorBrushNormal(node, nColumnIndex);
        }

        /// <summary>
        /// Returns a new brush that the caller must dispose, as DrawCellProblemIndicating does.
        /// </summary>
        protected Brush GetForeColorBrushNormal(TreeTableViewNode node, int nColumnIndex)
        {
            return new SolidBrush(node.Selected ? SystemColors.HighlightText : SystemColors.WindowText);
        }
    }
}
