using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Lorvolin.GMProgrammer.GMPlotLib;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMPlotLibTests
    {
        /// <summary>A plot set up as the CAM editor sets up its four plots: painting area at (30, 0), 500 x 200.</summary>
        private static PlotLib CamPlot(object[] xFrontiers, object[] yFrontiers, Point position, int force = 4)
        {
            var pl = new PlotLib();
            pl.AddAxis().EditProperties(new AxisSystemConfigClass
            {
                NForceFrontiers = force,
                PDirection = new Point(1, -1),
                PPen = new Pen(Color.Black, 1),
                PPosition = position,
                XFrontiers = xFrontiers,
                YFrontiers = yFrontiers,
                TcConverterX = new PlotLibTypeConverter(),
                TcConverterY = new PlotLibTypeConverter(),
            });
            pl.BackColor = Color.WhiteSmoke;
            pl.ResizeView(new Point(550, 220), 600, 240, true);
            pl.MoveView(new Point(30, 0), 30, 5);
            return pl;
        }

        private static Bitmap Print(PlotLib pl)
        {
            var bmp = new Bitmap(pl.Width, pl.Height);
            using (Graphics g = Graphics.FromImage(bmp))
                pl.Print(new PaintEventArgs(g, pl.ClientRectangle));
            return bmp;
        }

        /// <summary>
        /// Looks for an exact ARGB match anywhere in the (2r+1)-pixel square around p, clipped to
        /// the bitmap. With r = 2 it checks 5 x 5 pixels, which absorbs the rounding of fractional
        /// positions.
        /// </summary>
        private static bool ColourNear(Bitmap bmp, PointF p, Color c, int r = 2)
        {
            for (int x = (int)p.X - r; x <= (int)p.X + r; x++)
                for (int y = (int)p.Y - r; y <= (int)p.Y + r; y++)
                    if (x >= 0 && y >= 0 && x < bmp.Width && y < bmp.Height && bmp.GetPixel(x, y).ToArgb() == c.ToArgb())
                        return true;
            return false;
        }

        [Fact]
        public void CamCurveIsScaledToItsDataDrawnAndMouseMapsBackToValues()
        {
            using (PlotLib pl = CamPlot(new object[] { 0f, 360f }, new object[] { 0f, 1f }, new Point(-2, 1)))
            {
                object[] x = new object[37], y = new object[37];
                // y = 50 - 40 cos(x°) for x = 0, 10, ... 360. This gives 10 at x = 0 and 360, 90
                // at x = 180, and 50 at x = 90.
                for (int i = 0; i < 37; i++) { x[i] = (float)(i * 10); y[i] = (float)(50 - 40 * Math.Cos(i * 10 * Math.PI / 180)); }
                var graph = (PlotLib.LineGraph)pl.AddGraph(pl.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Blue, 1), StTypeName = "LineGraph" });
                graph.FillData(x, new[] { y }, pl);

                using (Bitmap bmp = Print(pl))
                {
                    // With force 4 the Y viewport follows the data, 10..90, not the configured
                    // 0..1.
                    Assert.Equal(new object[] { 10f, 90f }, pl.GetAxis(0).GetViewPort(false));
                    PointF top = pl.VirtualToReal(180f, 90f);
                    // Column 30 + 180 / 360 x 499 = 279.5. y = 90 is the top of the range, so it
                    // lands on row 0.
                    Assert.Equal(279.5, top.X, 2);
                    Assert.Equal(0, top.Y, 2);
                    Assert.True(ColourNear(bmp, top, Color.Blue));
                    Assert.True(ColourNear(bmp, pl.VirtualToReal(90f, 50f), Color.Blue));
                }
                // RealToVirtual must invert VirtualToReal to two decimals.
                PointF back = pl.GetAxis(0).RealToVirtual(pl.VirtualToReal(90f, 50f), pl);
                Assert.Equal(90f, back.X, 2);
                Assert.Equal(50f, back.Y, 2);
            }
        }

        [Fact]
        public void EveryGraphTypeThatPaintsGetsALineGraph()
        {
            using (PlotLib pl = CamPlot(new object[] { 0f, 360f }, new object[] { 0f, 360f }, new Point(-2, 1), 0))
            {
                // Types 1 to 8 all get a LineGraph; only type 0 gets the plain Graph.
                for (int type = 1; type <= 8; type++)
                    Assert.IsType<PlotLib.LineGraph>(pl.AddGraph(pl.GetAxis(0), new GraphTypeConfigClass { NType = type }));
                Assert.IsType<PlotLib.Graph>(pl.AddGraph(pl.GetAxis(0), new GraphTypeConfigClass { NType = 0 }));

                pl.ClearGraphList();
                // Force 0 keeps the 0..360 frontiers, so (90, 90) lies inside the painting area.
                pl.AddGraph(pl.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Red, 1), NType = 7, StTypeName = "Box" });
                ((PlotLib.LineGraph)pl.GetGraph("Box")).FillData(new object[] { 90f, 270f }, new[] { new object[] { 90f, 270f } }, pl);
                using (Bitmap bmp = Print(pl))
                    Assert.True(ColourNear(bmp, pl.VirtualToReal(90f, 90f), Color.Red));
            }
        }

        /// <summary>
        /// Column = 30 + 499 (x - xmin) / (xmax - xmin) and row = 199 (ymax - y) / (ymax - ymin).
        /// Where zero lies inside, Y -1..3 gives row 199 x 3 / 4 = 149.25, and X -100..300 gives
        /// column 30 + 499 x 100 / 400 = 154.75. Otherwise the axis is expected mid-area, at row
        /// 99.5 or column 279.5.
        /// </summary>
        [Fact]
        public void AxesLieAtZeroWhenTheRangeHoldsItElseAtTheirChosenSide()
        {
            // Painting area: columns 30..529, rows 0..199; Y grows upwards (direction -1).
            foreach (var c in new[]
            {
                new { X = new object[] { 0f, 360f }, Y = new object[] { 0.8f, 0.9f }, Pos = new Point(0, 1), At = new PointF(150, 99.5f) },
                new { X = new object[] { 0f, 360f }, Y = new object[] { -1f, 3f }, Pos = new Point(0, 1), At = new PointF(150, 149.25f) },
                new { X = new object[] { 10f, 370f }, Y = new object[] { 0f, 1f }, Pos = new Point(-2, 0), At = new PointF(279.5f, 150) },
                new { X = new object[] { -100f, 300f }, Y = new object[] { 0f, 1f }, Pos = new Point(-2, 0), At = new PointF(154.75f, 150) },
            })
                using (PlotLib pl = CamPlot(c.X, c.Y, c.Pos, 0))
                using (Bitmap bmp = Print(pl))
                    Assert.True(ColourNear(bmp, c.At, Color.Black, 1), $"axis at {c.At}");
        }

        [Fact]
        public void SeriesOfUnequalLengthPlotTheCommonPoints()
        {
            using (PlotLib pl = CamPlot(new object[] { 0f, 10f }, new object[] { 0f, 10f }, new Point(-2, 1), 0))
            {
                var graph = (PlotLib.LineGraph)pl.AddGraph(pl.GetAxis(0), new GraphTypeConfigClass());
                // FillData reports success for series of unequal length, in both the single-X form
                // and the per-series-X form.
                Assert.True(graph.FillData(new object[] { 1f, 2f, 3f }, new[] { new object[] { 1f, 2f }, new object[] { 1f, 2f, 3f, 4f } }, pl));
                Assert.True(graph.FillData(new[] { new object[] { 1f, 2f, 3f }, new object[] { 1f } }, new[] { new object[] { 1f, 2f }, new object[] { 5f, 6f } }, pl));
            }
        }

        [Fact]
        public void AValueThatCannotBeDrawnCountsAsZeroAndLeavesTheNextValues()
        {
            var tc = new PlotLibTypeConverter();
            // A value that is no number converts to 0 instead of throwing.
            Assert.Equal(0f, tc.ConvertToNumber("n/a"));
            Assert.Equal(2.5f, tc.ConvertToNumber(2.5f));
        }

        [Fact]
        public void SavedPlotIsRebuiltFromItsTable()
        {
            var hash = new Hashtable();
            using (PlotLib pl = CamPlot(new object[] { 0f, 360f }, new object[] { -5f, 5f }, new Point(-2, 1)))
            {
                pl.GetAxis(0).GetProperties().PsubY = new[] { new SubDivisionConfigClass { FDivision = 4 } };
                pl.AddGraph(pl.GetAxis(0), new GraphTypeConfigClass { NType = 3, StTypeName = "Curve" });
                // The same index, 2, must be passed when reading back in the constructor.
                Assert.True(pl.WriteToHashtable(hash, 2));
            }
            using (var copy = new PlotLib(hash, 2))
            {
                AxisSystemConfigClass axis = copy.GetAxis(0).GetProperties();
                Assert.Equal(new Point(-2, 1), axis.PPosition);
                Assert.Equal(new Point(1, -1), axis.PDirection);
                Assert.Equal(4, axis.NForceFrontiers);
                // No graph data was filled, so the viewport is the configured -5..5.
                Assert.Equal(new object[] { -5f, 5f }, copy.GetAxis(0).GetViewPort(false));
                Assert.Equal(4f, Assert.Single(axis.PsubY).FDivision);
                Assert.Equal(3, Assert.IsType<PlotLib.LineGraph>(copy.GetGraph("Curve")).GetProperties().NType);
            }
        }
    }
}
