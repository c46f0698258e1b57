/*
 * Lays out and draws one printable line made of an optional indent, an optional key and the text
 * within a page rectangle. It returns the height used, or -1 when the line does not fit.
 */
using System;
using System.Linq;
using System.Drawing;

namespace Lorvolin.GMProgrammer.GMCommon
{
    public class GMPrintLine
    {
        private string stKey = string.Empty;
        private string stText = string.Empty;
        private string stIndentText = string.Empty;

        public GMPrintLine(string stText)
        {
            this.stText = stText;
        }

        public GMPrintLine(string stKey, string stText)
        {
            this.stKey = stKey;
            this.stText = stText;
        }

        public GMPrintLine(string stKey, string stText, string stIndentText)
        {
            this.stKey = stKey;
            this.stText = stText;
            this.stIndentText = stIndentText;
        }

        public int Print(Graphics g, Rectangle pageRect, Font font, Brush brush)
        {
            int tmpTop = pageRect.Top;

            // インデント分
            int indent = 0;
            if (stIndentText != string.Empty)
            {
                // The indent text is only measured, never drawn; its width shifts the whole line
                // to the right.
                indent = g.MeasureString(stIndentText, font, pageRect.Width).ToSize().Width;
            }

            int tmpWidth = pageRect.Width - indent;
            int tmpKeyWidth = 0;

            int lineHeight;
            if (stKey != string.Empty)
            {
                Size sizeKey = g.MeasureString(stKey, font, tmpWidth).ToSize();
                // The text gets only the width left after the key, so it wraps in the column
                // beside the key; the line height is the taller of the two measurements.
                Size sizeVariant = g.MeasureString(stText, font, tmpWidth - sizeKey.Width).ToSize();
                lineHeight = Math.Max(sizeKey.Height, sizeVariant.Height);
                tmpKeyWidth = sizeKey.Width;
            }
            else
            {
                lineHeight = g.MeasureString(stText, font, tmpWidth).ToSize().Height;
            }

            // Nothing is drawn when the line would cross the page bottom. For a top of 180, a
            // bottom of 200 and a line height of 30, 210 > 200 gives -1.
            if ((tmpTop + lineHeight) > pageRect.Bottom)
            {
                return -1;
            }

            Rectangle tmpRect = new Rectangle(pageRect.X + indent, tmpTop, pageRect.Width - indent, lineHeight);
            if (stKey != string.Empty)
            {
                g.DrawString(stKey, font, brush, tmpRect);
                // The text is then drawn in the same rectangle, shifted right by the key's
                // measured width.
                tmpRect.X += tmpKeyWidth;
                tmpRect.Width -= tmpKeyWidth;
            }
            g.DrawString(stText, font, brush, tmpRect);
            return lineHeight;
        }
    }
}
