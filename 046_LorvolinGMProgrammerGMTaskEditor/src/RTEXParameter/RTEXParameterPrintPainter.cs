/*
 * Prints the RTEX parameter page. The constructor turns the page's printer parameters into print
 * lines, and PrintPage draws them top to bottom in the page's font, remembering the next line
 * across calls so printing can resume on a later page.
 */
using System;
using System.Drawing;
using System.Collections;

using _3S.ElreVia.Core.Printing;

using Lorvolin.GMProgrammer.GMCommon;


namespace Lorvolin.GMProgrammer.GMTaskEditor.RTEXParameter
{
    /// <summary>
    /// Painter for printing.
    /// </summary>
    public class RTEXParameterPrintPainter : IPrintPainterEx
    {
        readonly RTEXParameterPage rtexPage;
        int iCurrentLine;
        readonly ArrayList alLines = new ArrayList();

        internal RTEXParameterPrintPainter(RTEXParameterPage rtexPage)
        {
            this.rtexPage = rtexPage;
            alLines = Dump();
        }

        #region > Methods <

        /// <summary>
        /// 印刷領域のグラフィック要素を印刷する
        /// </summary>
        /// <param name="ctx "> RTEXページ印刷用の本文とページ番号および印刷ウィンドウ情報</param>
        /// <param name="nConsumedHeight ">この印刷された印刷領域の高さ。</param>
        public bool PrintPage(IPrintContext ctx, out int nConsumedHeight)
        {
            nConsumedHeight = 0;

            Font font = rtexPage.Font;
            Brush brush = new SolidBrush(Color.Black);

            int top = ctx.ThisPageRect.Top;
            
            while(iCurrentLine < alLines.Count)
            {
                GMPrintLine dpl = alLines[iCurrentLine] as GMPrintLine;
                if(dpl == null)
                {
                    continue;
                }

                // The line's area starts at the current top and shrinks by the height already
                // used. With a page rect at top 100 and height 500, after a 20-pixel line the next
                // area starts at 120 with height 480.
                Rectangle remainingRectangle = new Rectangle(
                    ctx.ThisPageRect.X, top, ctx.ThisPageRect.Width, ctx.ThisPageRect.Height - nConsumedHeight);
                
                int lineHeight = dpl.Print(ctx.Graphics, remainingRectangle, font, brush);
                // A negative height means the line did not fit. iCurrentLine stays on that line so
                // the next call prints it again, and true is returned; false is returned only
                // after the last line has been printed.
                if(lineHeight < 0)
                {
                    return true;
                }

                ++iCurrentLine;

                top += lineHeight;
                nConsumedHeight += lineHeight;
            }

            return false;
        }

        /// <summary>
        /// 印刷データのラインを作る
        /// </summary>
        /// <returns></returns>
        ArrayList Dump()
        {
            ArrayList alRet = new ArrayList();

            string[] arrParam = rtexPage.GetParamForPrinter();

            // GetParamForPrinter must return at least two strings; the first two form the single
            // print line.
            alRet.Add(new GMPrintLine(arrParam[0], arrParam[1]));

            return alRet;
        }
        #endregion
    }
}
