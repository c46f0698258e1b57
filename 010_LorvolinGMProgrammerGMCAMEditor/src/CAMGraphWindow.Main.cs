using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;
using Lorvolin.GMProgrammer.GMPlotLib;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// The graph tab of the GM cam editor: position, velocity, acceleration and jerk over the
    /// master position, one above the other at the left, and the segment table at the right.
    /// </summary>
    public partial class CAMGraphWindow : UserControl
    {
        /// <summary>
        /// Pixels between a label and the cursor, and the height above the cursor that sets the
        /// snap distance of a dragged velocity or acceleration.
        /// </summary>
        public const int SPACEFORLABEL = 10;

        private const int DEFAULTGRAPHHEIGHT = 130;

        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1, splitContainer2, splitContainer3, splitContainer4, splitContainer5;
        private Panel panel1, panel4;
        private PictureBox _pbPosition, _pbVelocity, _pbAcceleration, _pbJerk;
        private Label xPositionLabel, xVelocityLabel, xAccelerationLabel, xJerkLabel, pJerkLabel;
        private Label _lVelocityInfinite, _lAccelerationInfinite, _lJerkInfinite;
        private _3S.ElreVia.Controls.Controls.TreeTableView _table;
        private Button settingbtn, Insertdownbtn, Insertupbtn, Deletebtn, graphSettingBtn, guiderbutton;
        private CheckBox fittingSizeCkb;
        private ToolTip toolTip1, toolTip2, descriptionTooltip;

        private readonly GMCAMEditor _editor;
        private readonly PlotLib _plPosition = new PlotLib();
        private readonly PlotLib _plVelocity = new PlotLib();
        private readonly PlotLib _plAcceleration = new PlotLib();
        private readonly PlotLib _plJerk = new PlotLib();
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        private readonly Cursor _cursorFinger = Cursors.Hand;

        /// <summary>
        /// Master scale interval of the graphs, and the slave range last set by hand.
        /// </summary>
        private float distance, editorSlaveMax, editorSlaveMin;

        // Heights of the four graphs and their sum, the width they were fitted to, and the layout
        // state the splitter and size handlers share.
        private int split1distance, split2distance, split3distance, split4distance, splitdistance, panelHeight, winHeight, winWidth;
        private bool _bUpdateLayout, heigtMoveflag, widthMoveflag, fittingSizeFlag, _setFittingFlag, firstOpenedFlag = true;
        private ushort windowMoveFlag, originalWindowMoveFlag;
        private DateTime time = DateTime.Now;
        private readonly TimeSpan interval = TimeSpan.FromMilliseconds(500);

        // Hover tooltip of the table header.
        private Point _currentHoverPosition;
        private long _hoverStartTicks;
        private bool _bHovered;

        // Mouse state of the graphs: see the MouseDown handlers.
        private int _iMouseDragState;
        private PointF camPoint, clickedPoint;
        private float _fdiff;
        private DateTime _dtTimeClick;
        private bool _bUpdatingGraph, descriptionTooltipFlag, deleteSegmentFlag;
        private int originalSelectIndexOfSegment;

        [DllImport("user32.dll", EntryPoint = "mouse_event")]
        private static extern void MouseEvent(int dwFlags, int dx, int dy, int dwData, int dwExtraInfo);

        /// <summary>
        /// Sends a mouse button event at the cursor. Only Windows has user32; the other window
        /// systems the program runs on need no such nudge.
        /// </summary>
        private static void mouse_event(int dwFlags, int dx, int dy, int dwData, int dwExtraInfo)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                MouseEvent(dwFlags, dx, dy, dwData, dwExtraInfo);
        }

        public CAMGraphWindow(GMCAMEditor editor)
        {
            _editor = editor;
            InitializeComponent();

            PlotLib[] plots = { _plPosition, _plVelocity, _plAcceleration, _plJerk };
            PictureBox[] boxes = { _pbPosition, _pbVelocity, _pbAcceleration, _pbJerk };
            MouseEventHandler[] downs = { Eh_plPosition_MouseDown, Eh_plVelocity_MouseDown, Eh_plAcceleration_MouseDown, Eh_plJerk_MouseDown };
            MouseEventHandler[] clicks = { Eh_plPosition_MouseClick, Eh_plVelocity_MouseClick, Eh_plAcceleration_MouseClick, Eh_plJerk_MouseClick };
            MouseEventHandler[] moves = { Eh_plPosition_MouseMove, Eh_plVelocity_MouseMove, Eh_plAcceleration_MouseMove, Eh_plJerk_MouseMove };
            MouseEventHandler[] ups = { Eh_plPosition_MouseUp, Eh_plVelocity_MouseUp, Eh_plAcceleration_MouseUp, Eh_plJerk_MouseUp };
            EventHandler[] resizes = { Resize_Position, Resize_Velocity, Resize_Acceleration, Resize_Jerk };
            for (int i = 0; i < plots.Length; i++)
            {
                CreateStandardCAMPlotLibInstance(plots[i]);
                plots[i].MouseDown += downs[i];
                plots[i].MouseClick += clicks[i];
                plots[i].MouseMove += moves[i];
                plots[i].MouseUp += ups[i];
                boxes[i].Controls.Add(plots[i]);
                boxes[i].Resize += resizes[i];
            }

            splitContainer1.SplitterMoved += Container1_SplitterMoved;
            splitContainer2.SplitterMoved += Container2_SplitterMoved;
            splitContainer3.SplitterMoved += Container3_SplitterMoved;
            splitContainer4.SplitterMoved += Container4_SplitterMoved;

            _table.Model = new CAMTableSelectModel(_table, _editor);
            _table.SelectionChanged += OnSelectionChanged;
            _table.MouseUp += OTreeTableViewMouseUp;
            _table.Leave += OnTableLeave;
            foreach (string stItem in new[] { Resources.CAMTableInsertUpbtnName, Resources.CAMTableInsertDownbtnName, Resources.CAMTableDeletebtnName })
                contextMenu.Items.Add(stItem, null, OnContextMenuItemClick);
            Insertupbtn.Enabled = Insertdownbtn.Enabled = Deletebtn.Enabled = settingbtn.Enabled = false;

            Enter += CAMGraphWindow_Enter;
            Resize += CAMGraphWindow_Resize;
            HandleDestroyed += OnHandelDestroyed;
            timer.Tick += OnTick;
            timer.Start();

            fittingSizeCkb.Checked = OptionsHelper.FittingSizeFlag;
            InitDistance();
            EventLostfocusinit(this);
            // Each graph starts DEFAULTGRAPHHEIGHT high; the layout scales from these heights.
            panel1.Height = 5 * (DEFAULTGRAPHHEIGHT + splitContainer1.SplitterWidth);
            foreach (SplitContainer sc in new[] { splitContainer1, splitContainer2, splitContainer3, splitContainer4 })
            {
                sc.Parent.PerformLayout();
                sc.SplitterDistance = DEFAULTGRAPHHEIGHT;
            }
            SetHistoryValue();
            DoLayout();
        }

        /// <summary>
        /// Redraws the graphs from the cam. A false flag keeps the slave scale of that graph
        /// (position, velocity, acceleration, jerk) as it is, so that a point dragged in it stays
        /// under the cursor.
        /// </summary>
        internal void UpdateObject(bool bScalePosition, bool bScaleVelocity, bool bScaleAcceleration, bool bScaleJerk)
        {
            IGMCAMObject co = _editor.GetCAMObject(false) as IGMCAMObject;
            if (co == null)
                return;
            PlotLib[] plots = { _plPosition, _plVelocity, _plAcceleration, _plJerk };
            foreach (PlotLib pl in plots)
            {
                pl.BeginUpdate();
                SetMasterScale(pl, co.Dimension, co.IsAutoSet, distance);
            }
            double dMin, dMax;
            if (bScalePosition)
            {
                double max = co.IsSlaveAreaAutoSet ? co.NumberOfSegments == 0 ? 360 : co.MaxPostion : Parse(co.EditorSlaveMaxSetting);
                double min = co.IsSlaveAreaAutoSet ? co.NumberOfSegments == 0 ? 0 : co.MinPostion : Parse(co.EditorSlaveMinSetting);
                Round(Math.Min(0, min), Math.Max(0, max), out dMin, out dMax, true);
                SetSlaveScale(_plPosition, Resources.Graph_SlavePos, dMin, dMax);
            }
            if (bScaleVelocity && ScaleLimits(co.MinVelocity, co.MaxVelocity, _lVelocityInfinite, out dMin, out dMax))
                SetSlaveScale(_plVelocity, Resources.Graph_SlaveVel, dMin, dMax);
            if (bScaleAcceleration && ScaleLimits(co.MinAcceleration, co.MaxAcceleration, _lAccelerationInfinite, out dMin, out dMax))
                SetSlaveScale(_plAcceleration, Resources.Graph_SlaveAcc, dMin, dMax);
            if (bScaleJerk && ScaleLimits(co.MinJerk, co.MaxJerk, _lJerkInfinite, out dMin, out dMax))
                SetSlaveScale(_plJerk, Resources.Graph_SlaveJerk, dMin, dMax);

            Graphs_Update();

            foreach (PlotLib pl in plots)
            {
                pl.EndUpdate();
                pl.Invalidate();
            }
        }

        /// <summary>
        /// The rounded scale of a curve's range widened to take in 0; false, with the red label
        /// shown, when the range is not finite.
        /// </summary>
        private static bool ScaleLimits(double min, double max, Label lInfinite, out double dMin, out double dMax)
        {
            bool bInfinite = double.IsInfinity(min) || double.IsNaN(min) || double.IsInfinity(max) || double.IsNaN(max);
            lInfinite.Visible = bInfinite;
            dMin = dMax = 0;
            if (bInfinite)
                return false;
            Round(Math.Min(0, min), Math.Max(0, max), out dMin, out dMax, true);
            return true;
        }

        /// <summary>
        /// Fills the segment table: the first row holds the cam's first point, row n the n-th
        /// segment; the focused row is kept where it stays.
        /// </summary>
        internal void UpdateObjectTable()
        {
            ICAMObject co = _editor.GetCAMObject(false);
            CAMTableSelectModel model = _table.Model as CAMTableSelectModel;
            if (co == null || model == null)
                return;
            if (co.NumberOfPoints > 0)
                model.SetCAMPointSegmentData(0, co.GetSegment(0), co.GetPoint(0));
            for (int i = 0; i < co.NumberOfSegments; i++)
                model.SetCAMPointSegmentData(i + 1, co.GetSegment(i), null);
            model.RemoveSuperfluentNodes(co.NumberOfSegments);
        }

        /// <summary>
        /// Keeps the heights of the graphs, the split to the table and the fitting choice for the
        /// next editor.
        /// </summary>
        internal void SaveOptions()
        {
            OptionsHelper.FittingSizeFlag = fittingSizeCkb.Checked;
            if (split1distance > 0)
            {
                OptionsHelper.PositionHeight = split1distance;
                OptionsHelper.VelocityHeight = split2distance;
                OptionsHelper.AccelerationHeight = split3distance;
                OptionsHelper.JerkHeight = split4distance;
            }
            if (splitContainer5.Width > 0)
                OptionsHelper.SpliterDistance = (double)splitContainer5.SplitterDistance / splitContainer5.Width;
        }

        /// <summary>
        /// Sets the master axis to the cam's master range. Automatic ticks are a power of ten
        /// about a decade and a half below the range, labelled every decade below it; otherwise
        /// the labelled ticks are fDistance apart, with unlabelled ones halfway.
        /// </summary>
        internal static void SetMasterScale(PlotLib pl, ICAMArea dim, bool bAuto, float fDistance)
        {
            IAxisSystemInterface ax = pl.GetAxis(0);
            if (ax == null)
                return;
            double dZoom = Math.Max(1, dim.dMasterEnd - dim.dMasterStart);
            float fMinor, fMajor;
            if (bAuto || fDistance <= 0)
            {
                fMinor = (float)Math.Pow(10, (int)(Math.Log10(dZoom) - 1.5));
                fMajor = Math.Max(fMinor * 2, (float)Math.Pow(10, (int)Math.Log10(dZoom) - 1));
            }
            else
            {
                fMajor = fDistance;
                fMinor = fDistance / 2;
            }
            AxisSystemConfigClass props = ax.GetProperties();
            props.PsubX = Subdivisions(fMinor, fMajor, 0, 38);
            props.XFrontiers = new object[] { dim.dMasterStart, dim.dMasterEnd };
            ax.EditProperties(props);
        }

        /// <summary>
        /// Sets the slave axis of a graph to dMin..dMax, divided by the leading digit of the
        /// span, and names the axes.
        /// </summary>
        internal static void SetSlaveScale(PlotLib pl, string stDescriptionYText, double dMin, double dMax)
        {
            IAxisSystemInterface ax = pl.GetAxis(0);
            if (ax == null)
                return;
            double dZoom = dMax - dMin;
            int mantissa = (int)Math.Round(dZoom / Math.Pow(10, Math.Floor(Math.Log10(dZoom))));
            int count = 1;
            if (mantissa == 5 || mantissa == 4) { count = 2; }
            else if (mantissa == 3) { mantissa = 6; count = 2; }
            else if (mantissa < 3) { mantissa = 4; count = 2; }
            AxisSystemConfigClass props = ax.GetProperties();
            props.PsubY = Subdivisions(0, 0, mantissa, 22);
            props.PsubY[0].FDivision = mantissa * count;
            props.StDescriptionXText = Resources.Graph_MasterPos;
            props.NDescriptionXStyle = 1;
            props.StDescriptionYText = stDescriptionYText;
            props.NDescriptionYStyle = 8;
            props.NForceFrontiers = 0;
            props.YFrontiers = new object[] { dMin, dMax };
            ax.EditProperties(props);
        }

        /// <summary>
        /// Unlabelled ticks and labelled ticks with a dashed grid, given by distance or, when the
        /// distances are 0, by a number of divisions.
        /// </summary>
        private static SubDivisionConfigClass[] Subdivisions(float fMinor, float fMajor, float fDivision, int nLabelAlignment)
        {
            var gridPen = new Pen(Color.Gray, 1) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
            return new[]
            {
                new SubDivisionConfigClass { FDistance = fMinor, FDivision = fDivision, NSize = 2, NTypeOfLabel = 0, PDirection = new Point(1, -1), PPen = new Pen(Color.Black, 1), BGrid = false },
                new SubDivisionConfigClass
                {
                    FDistance = fMajor, FDivision = fDivision, NSize = 5, NLabelAlignmentType = nLabelAlignment, PDirection = new Point(1, -1), PPen = new Pen(Color.Black, 1),
                    PGridPen = gridPen, BGrid = true, FLabelFont = new Font("Arial", 8), NTypeOfLabel = 1,
                    SfLabelFormat = new StringFormat { Alignment = StringAlignment.Center }, BLabelColor = (SolidBrush)Brushes.Black
                }
            };
        }

        /// <summary>
        /// Widens min..max to whole multiples of a step of 1, 2 or 5 times a power of ten (about a
        /// tenth of the span); bOutward rounds the ends away from the range, otherwise to the
        /// nearest multiple. An empty range becomes a range of 1 around its value. For example,
        /// 0..47 becomes 0..50.
        /// </summary>
        internal static void Round(double min, double max, out double dMin, out double dMax, bool bOutward)
        {
            if (max - min < 1E-9)
            {
                min -= 0.5;
                max += 0.5;
            }
            double dRaw = (max - min) / 10;
            double dPower = Math.Pow(10, Math.Floor(Math.Log10(dRaw)));
            double dStep = dRaw / dPower <= 1 ? dPower : dRaw / dPower <= 2 ? 2 * dPower : dRaw / dPower <= 5 ? 5 * dPower : 10 * dPower;
            dMin = (bOutward ? Math.Floor(min / dStep) : Math.Round(min / dStep)) * dStep;
            dMax = (bOutward ? Math.Ceiling(max / dStep) : Math.Round(max / dStep)) * dStep;
            if (dMax <= dMin)
                dMax = dMin + dStep;
        }
    }
}
