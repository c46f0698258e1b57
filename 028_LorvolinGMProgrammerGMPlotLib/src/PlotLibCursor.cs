/*
 * Draws a vertical cursor line across a PlotLib's painting area, with a filled downward triangle
 * at its top, and converts its pixel position into a value on the first axis. Contains hit-tests a
 * small strip at the top of the area around the cursor. The Selected and Captured setters
 * invalidate the plot only when their value changes, while setting X refreshes the plot every
 * time. Paint draws the line dotted when Captured and solid otherwise, and fills the triangle
 * black when Selected and dark gray otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMPlotLib
{
    public class PlotLibCursor 
    { 
        PlotLib pl;
        bool bSelected;
        bool bCaptured;

        /// <summary>
        /// One Pen is shared by LinePen and Paint, and both change its DashStyle before use.
        /// </summary>
        Pen penLine = new Pen(Color.Black, 1);
        SolidBrush sbBrushArrow = new SolidBrush(Color.Black);
        PointF[] ptaPolygon5;
        static int arrowSize = 8;

        int nXPosition = -1;

        public PlotLibCursor(PlotLib pl)
        {
            this.pl = pl;
            // Starts at half of PaintingAreaSize.X using integer division, so a width of 301 gives
            // 150.
            nXPosition = pl.PaintingAreaSize.X / 2;
            ptaPolygon5 = new PointF[5];
            for (int i = 0; i < ptaPolygon5.Length; i++)
                ptaPolygon5[i] = new Point();
        }

        public PlotLib PlotLib
        {
            get { return pl; }
            set { pl = value; }
        }

        public bool Selected
        {
            get { return bSelected; }
            set 
            {
                if (value == bSelected) 
                    return;
                bSelected = value;
                pl.Invalidate();
            }
        }

        public bool Captured
        {
            get { return bCaptured; }
            set 
            {
                if (value == bCaptured)
                    return;
                bCaptured = value;
                pl.Invalidate();
            }
        }

        public int X
        {
            get { return nXPosition; }
            // Refresh repaints right away, unlike the Invalidate calls in the other setters.
            set { nXPosition = value; pl.Refresh(); }
        }

        public Pen LinePen
        {
            get
            {
                penLine.DashStyle = bCaptured ?
                    System.Drawing.Drawing2D.DashStyle.Dot :
                    System.Drawing.Drawing2D.DashStyle.Solid;
                return penLine;
            }
        }

        public float XValue
        {
            get 
            {
                // Returns 0 when the plot has no axes. Otherwise it converts the pixel x, with y
                // set to 0, through the first axis's RealToVirtual.
                IAxisSystemInterface[] ax = pl.GetAxis();
                if (ax == null ||
                    ax.Length == 0)
                    return 0;
                IAxisSystemInterface axBotomAxis = ax[0];
                pointF.X = nXPosition;
                pointF.Y = 0;
                return axBotomAxis.RealToVirtual(pointF, pl).X;
            }
        }

        PointF pointF;
        Rectangle rect;
        public bool Contains(int nX, int nY)
        {
            // For X = 100, the rectangle is 16 wide starting at 92, and 6 high from the area's
            // top. Rectangle.Contains leaves out the right and bottom edges, so x from 92 to 107
            // hits.
            rect.X = nXPosition - PlotLibCursor.arrowSize;
            rect.Y = pl.PaintingAreaOrigin.Y;
            rect.Width = PlotLibCursor.arrowSize << 1;
            rect.Height = PlotLibCursor.arrowSize - 2;
            return rect.Contains(nX, nY);
        }

        public void Paint(PaintEventArgs e)
        {
            penLine.DashStyle = bCaptured ?
                System.Drawing.Drawing2D.DashStyle.Dot :
                System.Drawing.Drawing2D.DashStyle.Solid;

            e.Graphics.DrawLine(penLine, 
                nXPosition, pl.PaintingAreaOrigin.Y + 1,
                nXPosition, pl.PaintingAreaOrigin.Y + pl.PaintingAreaSize.Y);

            sbBrushArrow.Color = Selected ? Color.Black : Color.DarkGray;

            // The points go top, right corner, tip arrowSize pixels below, left corner, and back
            // to the right corner; this fills a triangle pointing down from the top edge.
            ptaPolygon5[0].X = nXPosition;
            ptaPolygon5[0].Y = (int)(pl.PaintingAreaOrigin.Y + 1);

            ptaPolygon5[1].X = nXPosition + arrowSize;
            ptaPolygon5[1].Y = (int)(pl.PaintingAreaOrigin.Y + 1);

            ptaPolygon5[2].X = nXPosition;
            ptaPolygon5[2].Y = (int)(pl.PaintingAreaOrigin.Y + 1 + arrowSize);

            ptaPolygon5[3].X = nXPosition - arrowSize;
            ptaPolygon5[3].Y = (int)(pl.PaintingAreaOrigin.Y + 1);

            ptaPolygon5[4].X = nXPosition + arrowSize;
            ptaPolygon5[4].Y = (int)(pl.PaintingAreaOrigin.Y + 1);

            e.Graphics.FillPolygon(sbBrushArrow, ptaPolygon5);
        }
    }
}
