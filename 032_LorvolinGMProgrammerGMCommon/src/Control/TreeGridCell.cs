using System.Drawing;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// 階層の字下げと展開／折り畳みの記号を描くセル
    /// </summary>
    public class TreeGridCell : DataGridViewTextBoxCell
    {
        private const int INDENTWIDTH = 16;
        /// <summary>
        /// The glyph is centred in its level's 16-pixel indent: (16 - 9) / 2 = 3, so level 2 puts
        /// it at 35.
        /// </summary>
        private const int GLYPHSIZE = 9;

        private TreeGridNode Node
        {
            get { return OwningRow as TreeGridNode; }
        }

        private bool IsTreeCell
        {
            // Only the grid's expandable column in a TreeGridNode row is drawn as a tree. Every
            // other cell paints normally.
            get { return Node != null && DataGridView is TreeGridView grid && grid.ExpandableColumn == OwningColumn; }
        }

        private int GlyphLeft
        {
            get { return Node.Level * INDENTWIDTH + (INDENTWIDTH - GLYPHSIZE) / 2; }
        }

        private int TextIndent
        {
            get
            {
                Image image = (OwningColumn as TreeGridColumn)?.DefaultNodeImage;
                // The text starts one indent past the glyph column, plus the image and a 2-pixel
                // gap. At level 0 with a 16-wide image, that is 16 + 16 + 2 = 34.
                return (Node.Level + 1) * INDENTWIDTH + (image != null ? image.Width + 2 : 0);
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (!IsTreeCell)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            // Cloned so the added padding does not change the style passed in.
            DataGridViewCellStyle style = (DataGridViewCellStyle)cellStyle.Clone();
            style.Padding = new Padding(cellStyle.Padding.Left + TextIndent, cellStyle.Padding.Top, cellStyle.Padding.Right, cellStyle.Padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, style, advancedBorderStyle, paintParts);

            if (Node.HasChildren)
            {
                // DrawRectangle covers one pixel more than the size, so 8 gives a 9-pixel box.
                Rectangle glyph = new Rectangle(cellBounds.Left + GlyphLeft, cellBounds.Top + (cellBounds.Height - GLYPHSIZE) / 2, GLYPHSIZE - 1, GLYPHSIZE - 1);
                int middleY = glyph.Top + glyph.Height / 2;
                int middleX = glyph.Left + glyph.Width / 2;
                graphics.FillRectangle(Brushes.White, glyph);
                graphics.DrawRectangle(Pens.Gray, glyph);
                graphics.DrawLine(Pens.Black, glyph.Left + 2, middleY, glyph.Right - 2, middleY);
                // The minus is always drawn, and a collapsed node adds the vertical stroke to make
                // a plus.
                if (!Node.IsExpanded)
                {
                    graphics.DrawLine(Pens.Black, middleX, glyph.Top + 2, middleX, glyph.Bottom - 2);
                }
            }

            Image image = (OwningColumn as TreeGridColumn)?.DefaultNodeImage;
            if (image != null)
            {
                int left = cellBounds.Left + (Node.Level + 1) * INDENTWIDTH;
                graphics.DrawImage(image, left, cellBounds.Top + (cellBounds.Height - image.Height) / 2, image.Width, image.Height);
            }
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // e.X is relative to the cell, so it is compared with GlyphLeft directly. Any height
            // within the row counts.
            if (IsTreeCell && Node.HasChildren && e.Button == MouseButtons.Left && e.X >= GlyphLeft && e.X < GlyphLeft + GLYPHSIZE)
            {
                if (Node.IsExpanded)
                {
                    Node.Collapse();
                }
                else
                {
                    Node.Expand();
                }
                DataGridView.InvalidateRow(Node.Index);
                // A glyph click is consumed and not passed to the base handler.
                return;
            }
            base.OnMouseDown(e);
        }
    }
}
