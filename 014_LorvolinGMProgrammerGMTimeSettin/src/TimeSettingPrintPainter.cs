/*
 * Formats the device's date, time and time zone as print lines and draws them page by page through
 * the IPrintPainter interface. The constructor builds the line list once via Dump, which checks
 * whether the page can connect to the device. PrintPage then walks that list from a cursor that
 * persists between calls, so a new page resumes where the previous one stopped.
 */
using System;
using System.Collections;
using System.Drawing;
using _3S.ElreVia.Core.Printing;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMTimeSetting
{
    public class TimeSettingPrintPainter : IPrintPainter
    {
        readonly ArrayList alLines = new ArrayList();
        private readonly TimeSettingPage timeSettingPage;
        readonly string deviceDate;
        readonly string deviceTime;
        readonly string deviceTimeZone;
        /// <summary>
        /// Index of the next line to print; it is never reset, so each instance prints its lines
        /// only once.
        /// </summary>
        int iCurrentLine;

        public TimeSettingPrintPainter(string deviceDate, string deviceTime, string deviceTimeZone,
            TimeSettingPage timeSettingPage)
        {
            this.timeSettingPage = timeSettingPage;
            this.deviceDate = deviceDate;
            this.deviceTime = deviceTime;
            this.deviceTimeZone = deviceTimeZone;
            // Dump reads the fields assigned above, so it must run after them.
            alLines = Dump();
        }

        #region IPrintPainter Members

        public bool PrintPage(Graphics g, Rectangle pageRect, out int nConsumedHeight)
        {
            nConsumedHeight = 0;
            Font font = timeSettingPage.Font;
            Brush brush = new SolidBrush(Color.Black);
            int y = pageRect.Top;

            while (iCurrentLine < alLines.Count)
            {
                var line = alLines[iCurrentLine] as GMPrintLine;
                // Each line gets the page width and the height left below the lines already drawn
                // on this page.
                var rect = new Rectangle(pageRect.X, y, pageRect.Width, pageRect.Height - nConsumedHeight);
                if (line != null)
                {
                    int nHeight = line.Print(g, rect, font, brush);
                    // A negative height means the line did not fit; returning true asks for
                    // another page, and because iCurrentLine was not advanced, the same line is
                    // retried at the top of that page.
                    if (nHeight < 0)
                    {
                        return true;
                    }
                    iCurrentLine++;
                    y += nHeight;
                    nConsumedHeight += nHeight;
                }
            }
            // False signals that every line has been printed.
            return false;
        }
        #endregion

        private ArrayList Dump()
        {
            // Without a device connection, a single blank line is printed instead of the three
            // labelled values.
            if (timeSettingPage.CanConnectDevice())
            {
                var alLines = new ArrayList
                {
                    new GMPrintLine(Resources.LabelDeviceDateTitle + "  " + deviceDate),
                    new GMPrintLine(Resources.LabelDeviceTimeTitle + "  " + deviceTime),
                    new GMPrintLine(Resources.LabelDeviceTimeZoneTitle + "  " + deviceTimeZone)
                };
                return alLines;
            }

            var gmEmptyLine = new ArrayList { new GMPrintLine(String.Empty) };
            return gmEmptyLine;
        }
    }
}
