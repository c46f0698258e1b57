/*
 * Prints the digital I/O page's parameter text as a list of GMPrintLine entries, built once in the
 * constructor from GetParamForPrinter. PrintPage draws lines from iCurrentLine onward and advances
 * only past lines that fit, so the next call resumes on a fresh page with the line that did not
 * fit.
 */
using System.Collections;
using System.Drawing;
using _3S.ElreVia.Core.Printing;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMDigitalIO.DigitalIO
{
    public class DGIOPrintPainter : IPrintPainterEx
    {
        private readonly DGIOPage dgioPage;
        private int iCurrentLine;
        private readonly ArrayList alLines = new ArrayList();

        internal DGIOPrintPainter(DGIOPage dgioPage)
        {
            this.dgioPage = dgioPage;
            alLines = Dump();
        }

        #region IPrintPainterEx Members

        public bool PrintPage(IPrintContext ctx, out int nConsumedHeight)
        {
            nConsumedHeight = 0;

            Font fntPrint = dgioPage.Font;
            Brush brush = new SolidBrush(Color.Black);

            int iStartY = ctx.ThisPageRect.Top;

            while (iCurrentLine < alLines.Count)
            {
                GMPrintLine printLine = alLines[iCurrentLine] as GMPrintLine;
                // Each line gets the rest of the page below the previous lines as its area.
                Rectangle rect = new Rectangle(ctx.ThisPageRect.X, iStartY,
                    ctx.ThisPageRect.Width, ctx.ThisPageRect.Height - nConsumedHeight);

                int iHeight = 0;
                if (printLine != null)
                {
                    iHeight = printLine.Print(ctx.Graphics, rect, fntPrint, brush);
                }
                // A negative height means the line did not fit. True asks for another page, where
                // the same line is tried again.
                if (iHeight < 0)
                {
                    return true;
                }

                iCurrentLine++;
                iStartY += iHeight;
                nConsumedHeight += iHeight;
            }

            return false;
        }

        #endregion

        private ArrayList Dump()
        {
            ArrayList alLines = new ArrayList();
            // Only the first two strings are used, so GetParamForPrinter must return at least two.
            string[] result = dgioPage.GetParamForPrinter();
            
            alLines.Add(new GMPrintLine(result[0], result[1]));
            
            return alLines;
        }
    }
}
