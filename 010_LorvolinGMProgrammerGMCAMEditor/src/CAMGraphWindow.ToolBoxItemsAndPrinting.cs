/*
 * Defines two toolbox entries for the cam editor's pointer and point tools, and a print painter
 * that lays out a cam profile as four charts: slave position, velocity, acceleration and jerk over
 * the master axis. The painter works page by page. The first PrintPage call reads the cam object
 * from the editor, then builds and fills all four PlotLib charts. That call and the next three
 * each print one chart. The partial CAMGraphWindow part adds two static fields, one of which sets
 * how many samples the printed curves use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.LanguageModel;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;
using Lorvolin.GMProgrammer.GMPlotLib;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    public partial class CAMGraphWindow : UserControl
    {
        internal static readonly double _cEpsilon = 0.000001;
        /// <summary>
        /// Number of master-axis samples for the computed position, velocity, acceleration and jerk
        /// curves when printing; it sizes the sample arrays, and the master range is divided by it
        /// to get the step.
        /// </summary>
        internal static int _iNumberOfGridPoints = 200;
    }

    /// <summary>
    /// Toolbox entry for the plain pointer tool: one icon for both sizes, not draggable, always
    /// enabled, and placed in the shared cam toolbox category.
    /// </summary>
    public class CAMPointerToolBoxItem : _3S.ElreVia.ToolBox.IToolBoxItem
    {
        #region IToolBoxItem Members

        public Icon LargeIcon
        {
            // The large icon reuses the small pointer icon.
            get { return SmallIcon; }
        }

        public string Description
        {
            get { return Resources.CamPointerToolBoxItem_Description; }
        }

        public string Name
        {
            get { return Resources.CamPointerToolBoxItem_Name; }
        }

        public bool Draggable { get { return false; } }

        public bool Enabled { get { return true; } }

        public Icon SmallIcon
        {
            get { return Resources.PointerSmall; }
        }

        public _3S.ElreVia.ToolBox.IToolBoxCategory Category
        {
            get
            {
                // All cam toolbox entries return the same category instance, so they are grouped
                // together.
                return CAMToolBoxCategory.Singleton;
            }
        }

        #endregion
    }

    /// <summary>
    /// Toolbox entry for the point tool; apart from its texts and its Insert icon it behaves like
    /// the pointer entry.
    /// </summary>
    public class CAMPointToolBoxItem : _3S.ElreVia.ToolBox.IToolBoxItem
    {
        #region IToolBoxItem Members

        public Icon LargeIcon
        {
            get { return SmallIcon; }
        }

        public string Description
        {
            get { return Resources.CamPointToolBoxItem_Description; }
        }

        public string Name
        {
            get { return Resources.CamPointToolBoxItem_Name; }
        }

        public bool Draggable { get { return false; } }

        public bool Enabled { get { return true; } }

        public Icon SmallIcon
        {
            get { return Resources.Insert; }
        }

        public _3S.ElreVia.ToolBox.IToolBoxCategory Category
        {
            get
            {
                return CAMToolBoxCategory.Singleton;
            }
        }

        #endregion
    }

    /// <summary>
    /// Prints a cam profile over four successive print calls, one chart per call; the charts built
    /// on the first call stay in the four plot fields and are reused by the later calls.
    /// </summary>
    class CAMPrintPainter : _3S.ElreVia.Core.Printing.IPrintPainterEx
    {
        /// <summary>
        /// Editor that supplies the cam object on the first print call.
        /// </summary>
        private readonly GMCAMEditor _ce;
        private PlotLib _plPosition, _plVelocity, _plAcceleration, _plJerk;
        /// <summary>
        /// Count of PrintPage calls so far: 0 triggers building the charts, and 0 to 3 select which
        /// chart is printed.
        /// </summary>
        private int _iCall;

        public CAMPrintPainter(GMCAMEditor ce)
        {
            _ce = ce;
            _iCall = 0;
        }

        #region IPrintPainterEx Members

        /// <summary>
        /// Returns true while charts remain (calls 0 to 2) and false after the jerk chart on call
        /// 3, or on call 0 when the editor has no cam object; every printing call reports the whole
        /// page height as consumed.
        /// </summary>
        public bool PrintPage(_3S.ElreVia.Core.Printing.IPrintContext ctx, out int nConsumedHeight)
        {
            Graphics graph = ctx.Graphics;
            nConsumedHeight = 0;
            if (_iCall == 0)
            {
                // A quarter of the page height less a 10-unit gap; e.g. a 1000-high page gives
                // 240, so charts are placed at Y offsets 0, 240, 480 and 720 and are 230 high.
                int iHeightHelper = ctx.ThisPageRect.Size.Height/4 - 10;

                IGMCAMObject co = (IGMCAMObject)_ce.GetCAMObject(false);
                // Without a cam object nothing is built, and returning false here ends printing
                // before any plot field is used.
                if (co == null) return false;

                _plPosition = new PlotLib();
                _plVelocity = new PlotLib();
                _plAcceleration = new PlotLib();
                _plJerk = new PlotLib();
                CAMGraphWindow.CreateStandardCAMPlotLibInstance(_plPosition);
                CAMGraphWindow.CreateStandardCAMPlotLibInstance(_plVelocity);
                CAMGraphWindow.CreateStandardCAMPlotLibInstance(_plAcceleration);
                CAMGraphWindow.CreateStandardCAMPlotLibInstance(_plJerk);
                _plPosition.Visible = true;
                _plVelocity.Visible = true;
                _plAcceleration.Visible = true;
                _plJerk.Visible = true;

                // Updates stay open through scaling, layout and data filling and are closed by the
                // EndUpdate calls further down.
                _plPosition.BeginUpdate();
                _plVelocity.BeginUpdate();
                _plAcceleration.BeginUpdate();
                _plJerk.BeginUpdate();

                float f;

                // The master distance falls back to 20 when the Distance text is not a valid
                // float.
                if (!float.TryParse(co.Distance, out f)) f = 20;

                CAMGraphWindow.SetMasterScale(_plPosition, co.Dimension, co.IsAutoSet, f);
                double dMin, dMax;
                // Slave range: with auto setting it is 0 to 360 for a profile without segments,
                // otherwise the profile's own min and max position; without auto setting the
                // editor's manual min/max texts are parsed, and bad text is read as 0.
                double max = co.IsSlaveAreaAutoSet ? co.NumberOfSegments == 0 ? 360 : co.MaxPostion : Parse(co.EditorSlaveMaxSetting);
                double min = co.IsSlaveAreaAutoSet ? co.NumberOfSegments == 0 ? 0 : co.MinPostion : Parse(co.EditorSlaveMinSetting);
                // Widening with 0 keeps zero inside each axis range; e.g. positions 10..90 are
                // rounded over 0..90.
                CAMGraphWindow.Round(Math.Min(0, min), Math.Max(0, max), out dMin, out dMax, true);
                CAMGraphWindow.SetSlaveScale(_plPosition, Resources.Graph_SlavePos, dMin, dMax);

                CAMGraphWindow.SetMasterScale(_plVelocity, co.Dimension, co.IsAutoSet, f);
                CAMGraphWindow.Round(Math.Min(0, co.MinVelocity), Math.Max(0, co.MaxVelocity), out dMin, out dMax, true);
                CAMGraphWindow.SetSlaveScale(_plVelocity, Resources.Graph_SlaveVel, dMin, dMax);

                CAMGraphWindow.SetMasterScale(_plAcceleration, co.Dimension, co.IsAutoSet, f);
                CAMGraphWindow.Round(Math.Min(0, co.MinAcceleration), Math.Max(0, co.MaxAcceleration), out dMin, out dMax, true);
                CAMGraphWindow.SetSlaveScale(_plAcceleration, Resources.Graph_SlaveAcc, dMin, dMax);

                CAMGraphWindow.SetMasterScale(_plJerk, co.Dimension, co.IsAutoSet, f);
                CAMGraphWindow.Round(Math.Min(0, co.MinJerk), Math.Max(0, co.MaxJerk), out dMin, out dMax, true);
                CAMGraphWindow.SetSlaveScale(_plJerk, Resources.Graph_SlaveJerk, dMin, dMax);

                _plPosition.Location = ctx.ThisPageRect.Location;
                _plPosition.Size = new Size(ctx.ThisPageRect.Size.Width, iHeightHelper - 10);
                // When the range does not cross zero (product of the bounds >= 0), the view point
                // gets a Y 50 units smaller than when it does.
                if (co.Dimension.dSlaveStart*co.Dimension.dSlaveEnd >= 0)
                    _plPosition.ResizeView(new Point(_plPosition.Width - 80, iHeightHelper - 50 - 5), 
                    _plPosition.Width, iHeightHelper - 5, true);
                else
                    _plPosition.ResizeView(new Point(_plPosition.Width - 80, iHeightHelper - 5), 
                        _plPosition.Width, iHeightHelper - 5, true);
                // Shifts the view 40 units right of the chart origin.
                _plPosition.MoveView(new Point(_plPosition.Location.X + 40, _plPosition.Location.Y),
                                     _plPosition.Location.X, _plPosition.Location.Y);

                _plVelocity.Location = new Point(ctx.ThisPageRect.Location.X, ctx.ThisPageRect.Location.Y + iHeightHelper);
                _plVelocity.Size = new Size(ctx.ThisPageRect.Size.Width, iHeightHelper - 10);
                if (co.MaxVelocity*co.MinVelocity >= 0)
                    _plVelocity.ResizeView(new Point(_plVelocity.Width - 80, iHeightHelper - 50 - 5),
                    _plVelocity.Width, iHeightHelper - 5, true);
                else
                _plVelocity.ResizeView(new Point(_plVelocity.Width - 80, iHeightHelper - 5), 
                    _plVelocity.Width, iHeightHelper - 5, true);
                _plVelocity.MoveView(new Point(_plVelocity.Location.X + 40, _plVelocity.Location.Y),
                                     _plVelocity.Location.X, _plVelocity.Location.Y);

                _plAcceleration.Location = new Point(ctx.ThisPageRect.Location.X, ctx.ThisPageRect.Location.Y + 2*iHeightHelper);
                _plAcceleration.Size = new Size(ctx.ThisPageRect.Size.Width, iHeightHelper - 10);
                if (co.MaxAcceleration * co.MinAcceleration >= 0)
                    _plAcceleration.ResizeView(new Point(_plAcceleration.Width - 80, iHeightHelper - 50 - 5),
                                    _plAcceleration.Width, iHeightHelper - 5, true);
                else
                _plAcceleration.ResizeView(new Point(_plAcceleration.Width - 80, iHeightHelper - 5), 
                        _plAcceleration.Width, iHeightHelper - 5, true);
                _plAcceleration.MoveView(new Point(_plAcceleration.Location.X + 40, _plAcceleration.Location.Y),
                                     _plAcceleration.Location.X, _plAcceleration.Location.Y);

                _plJerk.Location = new Point(ctx.ThisPageRect.Location.X, ctx.ThisPageRect.Location.Y + 3*iHeightHelper);
                _plJerk.Size = new Size(ctx.ThisPageRect.Size.Width, iHeightHelper - 10);
                if (co.MaxJerk * co.MinJerk >= 0)
                    _plJerk.ResizeView(new Point(_plJerk.Width - 80, iHeightHelper - 50 - 5),
                                    _plJerk.Width, iHeightHelper - 5, true);
                else
                _plJerk.ResizeView(new Point(_plJerk.Width - 80, iHeightHelper - 5), 
                        _plJerk.Width, iHeightHelper - 5, true);
                // The jerk view is also shifted 20 units down, unlike the other three.
                _plJerk.MoveView(new Point(_plJerk.Location.X + 40, _plJerk.Location.Y + 20),
                                     _plJerk.Location.X, _plJerk.Location.Y);


                // Graph 0 of each chart is the computed curve filled further down; the lists are
                // cleared first so graph indices start at 0.
                _plPosition.ClearGraphList();
                _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Black, 1) });

                _plVelocity.ClearGraphList();
                _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Blue, 1) });

                _plAcceleration.ClearGraphList();
                _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Green, 1) });

                _plJerk.ClearGraphList();
                _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Orange, 1) });


                object[][] oX = new object[1][];
                object[][] oY = new object[1][];
                // Tappets from all tracks are flattened into one series; this first pass counts
                // them so the arrays can be sized.
                int iTappetCount = 0;
                for (int i = 0; i < co.NumberOfTappetTracks; i++)
                    iTappetCount += co.GetTappetTrack(i).NumberOfTappets;
                oX[0] = new object[iTappetCount];
                oY[0] = new object[iTappetCount];
                int iCounter = 0;
                for (int i = 0; i < co.NumberOfTappetTracks; i++)
                {
                    ICAMTappetTrack tappettrack = co.GetTappetTrack(i);
                    for (int j = 0; j < tappettrack.NumberOfTappets; j++)
                    {
                        ICAMTappet tappet = tappettrack.GetTappet(j);
                        oX[0][iCounter] = tappet.X;
                        // A tappet's height is taken from the computed profile at its master
                        // position, so these points lie on the position curve.
                        oY[0][iCounter] = co.CalcSlaveValue(tappet.X);
                        iCounter++;
                    }
                }

                // The gray tappet graph is added only when tappets exist, which moves the point
                // graph on the position chart from index 1 to index 2.
                if (iTappetCount > 0)
                    _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Gray, 1), NType = 6 });

                object[][] oPX = new object[1][];
                object[][] oPY = new object[1][];
                object[][] oPVel = new object[1][];
                object[][] oPAcc = new object[1][];
                object[][] oPJerk = new object[1][];
                // Defined profile points supply X together with stored Y, velocity, acceleration
                // and jerk for the second graph of each chart.
                oPX[0] = new object[co.NumberOfPoints];
                oPY[0] = new object[co.NumberOfPoints];
                oPVel[0] = new object[co.NumberOfPoints];
                oPAcc[0] = new object[co.NumberOfPoints];
                oPJerk[0] = new object[co.NumberOfPoints];
                for (int i = 0; i < co.NumberOfPoints; i++)
                {
                    ICAMPoint point = co.GetPoint(i);
                    oPX[0][i] = point.X;
                    oPY[0][i] = point.Y;
                    oPVel[0][i] = point.V;
                    oPAcc[0][i] = point.A;
                    oPJerk[0][i] = point.J;
                }

                object[][] oGeneratedX = new object[1][];
                object[][] oGeneratedY = new object[1][];
                object[][] oGeneratedVel = new object[1][];
                object[][] oGeneratedAcc = new object[1][];
                object[][] oGeneratedJerk = new object[1][];
                oGeneratedX[0] = new object[CAMGraphWindow._iNumberOfGridPoints];
                oGeneratedY[0] = new object[CAMGraphWindow._iNumberOfGridPoints];
                oGeneratedVel[0] = new object[CAMGraphWindow._iNumberOfGridPoints];
                oGeneratedAcc[0] = new object[CAMGraphWindow._iNumberOfGridPoints];
                oGeneratedJerk[0] = new object[CAMGraphWindow._iNumberOfGridPoints];
                // The step is the master range divided by the sample count; samples start at the
                // master start and stop one step short of the end, e.g. 0..360 with 200 samples
                // gives a step of 1.8 and a last X of 358.2.
                var dStepH = (co.Dimension.dMasterEnd - co.Dimension.dMasterStart) / CAMGraphWindow._iNumberOfGridPoints;
                var dActX = co.Dimension.dMasterStart;
                for (int i = 0; i < CAMGraphWindow._iNumberOfGridPoints; i++)
                {
                    oGeneratedX[0][i] = dActX;
                    oGeneratedY[0][i] = co.CalcSlaveValue(dActX);
                    oGeneratedVel[0][i] = co.CalcVelValue(dActX);
                    oGeneratedAcc[0][i] = co.CalcAccValue(dActX);
                    oGeneratedJerk[0][i] = co.CalcJerkValue(dActX);
                    dActX += dStepH;
                }

                _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Black, 1), NType = 6 });
                _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Blue, 1), NType = 6 });
                _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Green, 1), NType = 6 });
                _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass { PPen = new Pen(Color.Orange, 1), NType = 6 });

                _plPosition.FillData(0, oGeneratedX, oGeneratedY);
                _plVelocity.FillData(0, oGeneratedX, oGeneratedVel);
                _plAcceleration.FillData(0, oGeneratedX, oGeneratedAcc);
                _plJerk.FillData(0, oGeneratedX, oGeneratedJerk);

                // Data indices must match the order in which graphs were added: generated curve 0,
                // tappets 1 when present, profile points last.
                if (iTappetCount > 0)
                {
                    _plPosition.FillData(1, oX, oY);
                    _plPosition.FillData(2, oPX, oPY);
                }
                else
                {
                    _plPosition.FillData(1, oPX, oPY);
                }
                _plVelocity.FillData(1, oPX, oPVel);
                _plAcceleration.FillData(1, oPX, oPAcc);
                _plJerk.FillData(1, oPX, oPJerk);
            }

            nConsumedHeight = ctx.ThisPageRect.Height;

            _plPosition.EndUpdate();
            _plVelocity.EndUpdate();
            _plAcceleration.EndUpdate();
            _plJerk.EndUpdate();

            _plPosition.Invalidate();
            _plVelocity.Invalidate();
            _plAcceleration.Invalidate();
            _plJerk.Invalidate();

            // The paint arguments wrap the printer graphics, so the selected chart renders itself
            // through Print into the page rectangle.
            var generatePaintEventArgs = new PaintEventArgs(graph, ctx.ThisPageRect);

            // begin saving
            Region savedClip = graph.Clip;
            // Clipping to the page rectangle keeps a chart from drawing outside the page; the
            // previous clip is put back after printing.
            graph.Clip = new Region(ctx.ThisPageRect);
            Color savedBackColorOnPlotLib = _plPosition.BackColorOnSelection;
            Color savedBackColorOfPlotLib = _plPosition.BackColor;
            
            // begin printing
            switch(_iCall)
            {
                case 0:
                    // White background for print instead of the on-screen colors.
                    _plPosition.BackColorOnSelection = Color.White;
                    _plPosition.BackColor = Color.White;
                    _plPosition.Print(generatePaintEventArgs);
                break;
                case 1:
                    _plVelocity.BackColorOnSelection = Color.White;
                    _plVelocity.BackColor = Color.White;
                    _plVelocity.Print(generatePaintEventArgs);
                break;
                case 2:
                    _plAcceleration.BackColorOnSelection = Color.White;
                    _plAcceleration.BackColor = Color.White;
                    _plAcceleration.Print(generatePaintEventArgs);
                break;
                case 3:
                    _plJerk.BackColorOnSelection = Color.White;
                    _plJerk.BackColor = Color.White;
                    _plJerk.Print(generatePaintEventArgs);
                break;
            }


            // restore
            graph.Clip = savedClip;

            // Post-increment: calls 0, 1 and 2 return true and call 3 returns false, so four chart
            // pages are printed.
            return _iCall++ != 3;
        }

        /// <summary>
        /// Converts an editor limit text to double. Strings without a dot go through long.Parse,
        /// and others go through the IEC converter's GetReal. Any exception, including one from a
        /// null string, yields 0.
        /// </summary>
        private double Parse(string s)
        {
            IConverterFromIEC conv = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            double dTemp = 0;
            try
            {
                if (s.IndexOf('.') == -1)
                {
                    dTemp = long.Parse(s);
                }
                else
                {
                    object o;
                    TypeClass tc;
                    if (s.IndexOf('.') == s.Length - 1)
                    {
                        // A trailing dot such as "90." gets a 0 appended, giving "90.0", before
                        // the real conversion.
                        string s2 = s + "0";
                        conv.GetReal(s2, out o, out tc);
                    }
                    else
                    {
                        conv.GetReal(s, out o, out tc);
                    }
                    // The converter's output object is unboxed as double; any other type throws,
                    // and the catch turns that into 0.
                    dTemp = (double)o;
                }
            }
            catch
            {
                dTemp = 0;
            }
            return dTemp;
        }

        #endregion
    }
}
