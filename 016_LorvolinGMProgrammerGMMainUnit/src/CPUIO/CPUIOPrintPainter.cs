/*
 * Prints the parameter lines returned by CPUIOPage.GetPrintParamSet, filling one page per
 * PrintPage call in black with the page's font. The index of the next line persists between calls,
 * so printing resumes where the previous page stopped.
 */
using System;
using System.Linq;
using _3S.ElreVia.Core.Printing;
using Lorvolin.GMProgrammer.GMCommon;
using System.Collections;
using System.Drawing;

namespace Lorvolin.GMProgrammer.GMMainUnit.CPUIO
{
    public class CPUIOPrintPainter : IPrintPainterEx
    {
        private readonly CPUIOPage cPUIOPage;
        private int iCurrentLine;
        private readonly ArrayList alLines = new ArrayList();

        internal CPUIOPrintPainter(CPUIOPage cPUIOPage)
        {
            this.cPUIOPage = cPUIOPage;
            alLines = Dump();
        }

        public bool PrintPage(IPrintContext ctx, out int nConsumedHeight)
        {
            nConsumedHeight = 0;
            Font font = cPUIOPage.Font;
            Brush forBrush = new SolidBrush(Color.Black);
            int y = ctx.ThisPageRect.Top;

            while (iCurrentLine < alLines.Count)
            {
                GMPrintLine line = alLines[iCurrentLine] as GMPrintLine;
                Rectangle PrintRect = new Rectangle(ctx.ThisPageRect.X, y, ctx.ThisPageRect.Width, ctx.ThisPageRect.Height - nConsumedHeight);

                if (line != null)
                {
                    int consumedPrintHeight = line.Print(ctx.Graphics, PrintRect, font, forBrush);
                    // A negative height means the line did not fit in what is left of this page.
                    // Returning true without advancing the index makes the next call start that
                    // line at the top of a fresh page.
                    if (consumedPrintHeight < 0)
                    {
                        return true;
                    }
                    iCurrentLine++;
                    y += consumedPrintHeight;
                    nConsumedHeight += consumedPrintHeight;
                }
            }
            return false;
        }

        private ArrayList Dump()
        {
            ArrayList alLines = cPUIOPage.GetPrintParamSet();
            return alLines;
        }
    }
}
