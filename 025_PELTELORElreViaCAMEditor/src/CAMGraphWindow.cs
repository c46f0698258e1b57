/*
 * Shows a CAM profile as four stacked plots (position, velocity, acceleration and jerk over the
 * master axis) and lets the user select, insert and drag profile points in any of them.
 * UpdateObject rescales each plot's axes from the CAM object's ranges, then Graphs_Update rebuilds
 * the curves from 200 master samples plus point, tappet and selection markers. The mouse handlers
 * of all four plots share one drag state. MouseDown hit-tests and records the grabbed point and
 * the click offset. MouseMove and MouseUp clone the point, change one coordinate, write it back
 * with ModifyPoint after a single undo snapshot, and redraw. Plot heights come from OptionsHelper
 * through DoLayout, which raises a flag so the splitter events it triggers do not feed back into
 * the stored heights.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Lorvolin.GMProgrammer.GMPlotLib;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.ToolBox;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// Each quantity has a matching set of members: a PictureBox host, a PlotLib drawn inside it, a
	/// GraphYScaling that supplies its y range and, except for position, a red label shown when
	/// that range is not finite.
	/// </summary>
	public class CAMGraphWindow : UserControl
	{
		#region Events

        #region Resize
        /// <summary>
        /// Makes the outer split container grow with the control but never shrink; a taller stored
        /// layout from DoLayout is kept.
        /// </summary>
        private void CAMGraphWindow_Resize(Object sender, EventArgs e)
        {
            this.splitContainer1.Height = Math.Max(this.Height, this.splitContainer1.Height);
        }
        #endregion
 
        #region Enter
        /// <summary>
        /// Stores the current splitter distances whenever the control gains focus, so OptionsHelper
        /// reflects any layout the user changed.
        /// </summary>
        private void CAMGraphWindow_Enter(Object sender, EventArgs e)
        {
            SaveOptions();
        }
        #endregion

        #region Scroll
        /// <summary>
        /// Returns the current scroll origin instead of the focused child's position, so focusing a
        /// plot does not make the scrollable area jump.
        /// </summary>
        protected override Point ScrollToControl(System.Windows.Forms.Control activeControl)
        {
            return DisplayRectangle.Location;
        }
        #endregion

        #region Splitter
        /// <summary>
        /// The four SplitterMoved handlers follow one pattern: store the moved container's distance
        /// as that plot's height, then lay everything out again.
        /// </summary>
        private void Container1_SplitterMoved(object sender, EventArgs e)
        {
            // DoLayout sets SplitterDistance itself, which raises SplitterMoved; without this
            // guard those programmatic moves would overwrite the stored heights and re-enter
            // DoLayout.
            if (_bUpdateLayout) return;
            OptionsHelper.PositionHeight = this.splitContainer1.SplitterDistance;
            DoLayout();
        }

        private void Container2_SplitterMoved(object sender, EventArgs e)
        {
            if (_bUpdateLayout) return;
            OptionsHelper.VelocityHeight = this.splitContainer2.SplitterDistance;
            DoLayout();
        }

        private void Container3_SplitterMoved(object sender, EventArgs e)
        {
            if (_bUpdateLayout) return;
            OptionsHelper.AccelerationHeight = this.splitContainer3.SplitterDistance;
            DoLayout();
        }

        private void Container4_SplitterMoved(object sender, EventArgs e)
        {
            if (_bUpdateLayout) return;
            OptionsHelper.JerkHeight = this.splitContainer4.SplitterDistance;
            DoLayout();
        }

        /// <summary>
        /// Applies the four stored plot heights to the nested splitters and sizes panel1 to hold
        /// them, then resizes each plot to its new picture box.
        /// </summary>
        private void DoLayout()
        {
            // Raised for the whole method so the SplitterMoved handlers ignore the distance
            // changes made below.
            _bUpdateLayout = true;
            // Total height needed for the stack: each plot height plus its splitter bar. With
            // heights 150, 120, 120, 100 and 4-pixel splitters this gives 506.
            int iTarget = OptionsHelper.PositionHeight + splitContainer1.SplitterWidth + OptionsHelper.VelocityHeight + splitContainer2.SplitterWidth + OptionsHelper.AccelerationHeight + splitContainer3.SplitterWidth + OptionsHelper.JerkHeight + splitContainer4.SplitterWidth;
            // panel1 takes the larger of the needed height and the control height. In the example,
            // a 400-pixel control gets a 506-pixel panel; a 600-pixel control gets 600.
            if (iTarget > Height)
                this.panel1.Height = iTarget;
            else
                this.panel1.Height = Height;
            // Width follows the client area, so any scrollbar width is already excluded.
            panel1.Width = this.ClientSize.Width;
            
            // Distances are set from the outer container inward because each inner container sits
            // in the previous container's second panel.
            this.splitContainer1.SplitterDistance = OptionsHelper.PositionHeight;
            this.splitContainer1.ResumeLayout();
            
            this.splitContainer2.SplitterDistance = OptionsHelper.VelocityHeight;
            this.splitContainer2.ResumeLayout();
            
            this.splitContainer3.SplitterDistance = OptionsHelper.AccelerationHeight;
            this.splitContainer3.ResumeLayout();
            
            this.splitContainer4.SplitterDistance = OptionsHelper.JerkHeight;
            this.splitContainer4.ResumeLayout();

            // Called directly with null arguments because setting the distances may leave a
            // picture box's size unchanged, in which case its Resize event would not fire.
            Resize_Position(null, null);
            Resize_Velocity(null, null);
            Resize_Acceleration(null, null);
            Resize_Jerk(null, null);

            // Cleared before the repaint so later user splitter moves are stored again.
            _bUpdateLayout = false;
            Invalidate(true);
        }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Needs the owning editor, which supplies the CAM object, the current selection, the
        /// selected toolbox item and undo snapshots.
        /// </summary>
        public CAMGraphWindow(CAMEditor editor)
        {
            _editor = editor;
            // The hand cursor is shown in MouseMove while the pointer tool hovers a point or
            // segment.
            _cursorFinger = ((IEngine) APEnvironment.Engine).ResourceManager.GetCursor(this.GetType(), "PELTELOR.ElreVia.CAMEditor.Resources.Hand.cur");
            // The designer controls must exist before the plots are created below, because the
            // plots are added to the picture boxes and hooked to their Resize events.
            InitializeComponent();

            // Each plot gets its own PlotLib and GraphYScaling; the scalings are readonly and keep
            // their state across UpdateObject calls.
            this._plPosition = new PlotLib();
            this._plVelocity = new PlotLib();
            this._plAcceleration = new PlotLib();
            this._plJerk = new PlotLib();
            this._scalingPosition = new GraphYScaling();
            this._scalingVelocity = new GraphYScaling();
            this._scalingAcceleration = new GraphYScaling();
            this._scalingJerk = new GraphYScaling();

             // initialize the graph
            CreateStandardCAMPlotLibInstance(this._plPosition);
            // Every plot starts with one axis system; later code always addresses it as axis 0 or
            // through graph 0.
            CreateStandardCAMPlotLibInstance(this._plVelocity);
            CreateStandardCAMPlotLibInstance(this._plAcceleration);
            CreateStandardCAMPlotLibInstance(this._plJerk);

            // The plot views are sized from their host picture boxes, so a host resize has to
            // refit the view.
            this._pbPosition.Resize += new EventHandler(Resize_Position); 
            this._pbVelocity.Resize += new EventHandler(Resize_Velocity); 
            this._pbAcceleration.Resize += new EventHandler(Resize_Acceleration); 
            this._pbJerk.Resize += new EventHandler(Resize_Jerk);

            this.splitContainer1.SplitterMoved += new SplitterEventHandler(Container1_SplitterMoved);
            this.splitContainer2.SplitterMoved += new SplitterEventHandler(Container2_SplitterMoved);
            this.splitContainer3.SplitterMoved += new SplitterEventHandler(Container3_SplitterMoved);
            this.splitContainer4.SplitterMoved += new SplitterEventHandler(Container4_SplitterMoved);

            this._plPosition.MouseDown += new MouseEventHandler(eh_plPosition_MouseDown);
            this._plVelocity.MouseDown += new MouseEventHandler(eh_plVelocity_MouseDown);
            this._plAcceleration.MouseDown += new MouseEventHandler(eh_plAcceleration_MouseDown);
            this._plJerk.MouseDown += new MouseEventHandler(eh_plJerk_MouseDown);

            this._plPosition.MouseClick += new MouseEventHandler(eh_plPosition_MouseClick);
            this._plVelocity.MouseClick += new MouseEventHandler(eh_plVelocity_MouseClick);
            this._plAcceleration.MouseClick += new MouseEventHandler(eh_plAcceleration_MouseClick);
            this._plJerk.MouseClick += new MouseEventHandler(eh_plJerk_MouseClick);

            this._plPosition.MouseUp += new MouseEventHandler(eh_plPosition_MouseUp);
            this._plVelocity.MouseUp += new MouseEventHandler(eh_plVelocity_MouseUp);
            this._plAcceleration.MouseUp += new MouseEventHandler(eh_plAcceleration_MouseUp);
            this._plJerk.MouseUp += new MouseEventHandler(eh_plJerk_MouseUp);

            // Mouse events are wired on the PlotLib controls, so e.X and e.Y are in plot
            // coordinates, which is what RealToVirtual expects.
            this._pbPosition.Controls.Add(this._plPosition);
            this._pbVelocity.Controls.Add(this._plVelocity);
            this._pbAcceleration.Controls.Add(this._plAcceleration);
            this._pbJerk.Controls.Add(this._plJerk);

            this._plPosition.MouseMove += new MouseEventHandler(eh_plPosition_MouseMove);
            this._plVelocity.MouseMove += new MouseEventHandler(eh_plVelocity_MouseMove);
            this._plAcceleration.MouseMove += new MouseEventHandler(eh_plAcceleration_MouseMove);
            this._plJerk.MouseMove += new MouseEventHandler(eh_plJerk_MouseMove);

            this.Resize += CAMGraphWindow_Resize;
            this.Enter += CAMGraphWindow_Enter;

            // Applies the stored heights once all controls and handlers exist.
            DoLayout();
        }

        #endregion

        #region Members

		/// <summary>
		/// Number of master-axis samples Graphs_Update takes for each curve.
		/// </summary>
		internal const int _iNumberOfGridPoints = 200;
        /// <summary>
        /// Set only while DoLayout runs; checked by the four SplitterMoved handlers.
        /// </summary>
        private bool _bUpdateLayout;

        private PlotLib _plPosition;
        private PlotLib _plVelocity;
        private PlotLib _plAcceleration;
        private PlotLib _plJerk;

        /// <summary>
        /// One scaling per plot turns the CAM object's min and max into the axis range; in edit
        /// mode it can follow a value being dragged through UpdateDynamicY.
        /// </summary>
        private readonly GraphYScaling _scalingPosition;
        private readonly GraphYScaling _scalingVelocity;
        private readonly GraphYScaling _scalingAcceleration;
        private readonly GraphYScaling _scalingJerk;

        #region Members for MouseDown and MouseMove events
        /// <summary>
        /// Time of the last pointer-tool MouseDown; MouseUp compares against it so a quick click
        /// does not move the point.
        /// </summary>
        DateTime _dtTimeClick = new DateTime();
        /// <summary>
        /// Drag state shared by all four plots: 0 none, 1 value drag armed, 2 master (Shift) drag
        /// armed, 3 and 4 the same drags after the undo snapshot has been taken.
        /// </summary>
        int _iMouseDragState = 0;
        /// <summary>
        /// The grabbed point's master value and plotted quantity at MouseDown, in axis units.
        /// </summary>
        System.Drawing.PointF CAMPoint = new System.Drawing.PointF();
        /// <summary>
        /// Mouse position in axis units at MouseDown.
        /// </summary>
        System.Drawing.PointF ClickedPoint = new System.Drawing.PointF();
        /// <summary>
        /// Offset between the click and the grabbed point along the dragged axis, subtracted during
        /// the drag so the point does not jump to the cursor.
        /// </summary>
        float _fdiff;
        /// <summary>
        /// Set while a drag update runs so MouseMove events arriving during it are skipped.
        /// </summary>
        bool _bUpdatingGraph = false;
        #endregion

        private CAMEditor _editor;
        Cursor          _cursorFinger;
        #endregion

        #region Methods

        #region Initialization

        /// <summary>
        /// Configures the shared x axis of a plot from the CAM object's master range: a small tick
        /// row and a labelled row with a dashed grid.
        /// </summary>
        internal static void SetMasterScale(PlotLib pl, ICAMArea dim)
        {
            double dMasterZoom = 0;

            Pen    pMasterPen     = new Pen(Color.Black, 1);
            Pen    pMasterPenGrid = new Pen(Color.Gray, 1);
            pMasterPenGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            StringFormat sfLabelFormat = new StringFormat();
            sfLabelFormat.Alignment = StringAlignment.Center;

            IAxisSystemInterface ax = pl.GetAxis(0);
            // A plot without an axis system is left unchanged.
            if (ax == null) return;

            //
            // Scale for the master-axis
            //
            object[] frontiersMaster = new object[2];
            frontiersMaster[0] = dim.dMasterStart;
            frontiersMaster[1] = dim.dMasterEnd;
            // Master span clamped to at least 1, which keeps Log10 below finite and non-negative.
            dMasterZoom = Math.Max(1, dim.dMasterEnd - dim.dMasterStart);

            SubDivisionConfigClass[] arr = new SubDivisionConfigClass[2];
            arr[0] = new SubDivisionConfigClass();
            // Minor tick spacing is ten to the power of the truncated log10(span) - 1.5. For a
            // span of 360 this is (int)1.056 = 1, so 10; for a span of 1 it is (int)(-1.5) = -1,
            // so 0.1.
            arr[0].FDistance = (float)             Math.Pow(10, (int)(Math.Log10(dMasterZoom) - 1.5));
            arr[0].FDivision = 0;  // must be defined as zero if fDistance is set.
            arr[0].NSize     = 2;  // Size of the sub-rows
            arr[0].NTypeOfLabel = 0;
            arr[0].PDirection = new Point(1,-1); // Direction of the subrows
            arr[0].PPen      = pMasterPen; // Pen for drawing the rows
            arr[0].BGrid     = false;

            arr[1] = new SubDivisionConfigClass();
            // Labelled spacing is the larger of twice the minor spacing and 10^(digits-1). For
            // 360: max(20, 10) = 20, so labels every 20 units; for a span of 1: max(0.2, 0.1) =
            // 0.2.
            arr[1].FDistance = Math.Max(arr[0].FDistance * 2, (float)Math.Pow(10, (int)Math.Log10(dMasterZoom) - 1)); // Distance                    
            arr[1].FDivision = 0;  // must be defined as zero if fDistance is set.
            arr[1].NSize     = 5;  // Size of the sub-rows
            arr[1].NLabelAlignmentType = 38; // TA_BOTTOM|TA_CENTER
            arr[1].PDirection = new Point(1,-1); // Direction of the subrows
            arr[1].PPen      = pMasterPen; // Pen for drawing the rows
            arr[1].PGridPen  = pMasterPenGrid; // Pen for drawing the grid
            arr[1].BGrid     = true;
            arr[1].FLabelFont = new Font("Arial", 8);
            arr[1].NTypeOfLabel = 1;
            arr[1].SfLabelFormat = sfLabelFormat;
            arr[1].BLabelColor = (SolidBrush)Brushes.Black;

            AxisSystemConfigClass props = ax.GetProperties();
            props.PsubX    = arr;        // the array that fully describes the row-section for the axis
            props.XFrontiers = frontiersMaster;          // The frontiers of the axis

            ax.EditProperties(props);
        }

        /// <summary>
        /// Configures a plot's y axis from the range the given scaling reports, picking round tick
        /// divisions from the leading digit of the span. It also sets both axis captions.
        /// </summary>
        internal static void SetSlaveScale(PlotLib pl, string stDescriptionYText, GraphYScaling scaling)
        {
            Pen pPen = new Pen(Color.Black, 1);
            Pen pPenGrid = new Pen(Color.Gray, 1);
            double dZoom = 0;
            pPenGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            StringFormat sfLabelFormat = new StringFormat();
            sfLabelFormat.Alignment = StringAlignment.Center;

            IAxisSystemInterface ax = pl.GetAxis(0);
            if (ax == null) return;

            //
            // Scale for the slave-axis
            //
            double minY, maxY;
			// The scaling decides the actual range; UpdateObject feeds it the CAM object's
			// extremes first.
			scaling.GetScaling(out minY, out maxY);

            object[] frontiersSlave = new object[2];
            frontiersSlave[0] = minY;
            frontiersSlave[1] = maxY;
			// The divisions below are derived from this span.
			dZoom = maxY - minY;

            SubDivisionConfigClass[] arr = new SubDivisionConfigClass[2];
            arr[0] = new SubDivisionConfigClass();
			arr[0].FDistance = (float)(dZoom * Math.Pow(10, (int)(Math.Log10(dZoom) - 2))); // Distance

			// Leading digit of the span: span / 10^floor(log10(span)), rounded. For a span of 700
			// this is 7; for 50 it is 5; for 0.032 it is 3.
			int mantissa = (int)Math.Round(dZoom / Math.Pow(10, Math.Floor(Math.Log10(dZoom))));
			int count = 1;

			// The labelled row is divided into mantissa parts and the minor row into
			// mantissa*count. 7 gives 7 and 7; 5 or 4 gives 5 and 10 or 4 and 8; 3 becomes 6 and
			// 12; 1 or 2 becomes 4 and 8. Small leading digits thus still get several gridlines.
			if ((mantissa == 5) || (mantissa == 4)) { count = 2; }
			else if (mantissa == 3) { (mantissa) = 6; count = 2; }
			else if (mantissa < 3) { mantissa = 4; count = 2; }

			// Division-based spacing is used here, so the distance field is reset to zero as the
			// library requires.
			arr[0].FDistance = 0;  // must be defined as zero if fDivision is set.
			arr[0].FDivision = mantissa * count; // Distance
			arr[0].NSize     = 2;  // Size of the sub-rows
			arr[0].NTypeOfLabel = 0;
			arr[0].PDirection = new Point(1,-1); // Direction of the subrows
            arr[0].PPen      = pPen; // Pen for drawing the rows
            arr[0].BGrid     = false;

            arr[1] = new SubDivisionConfigClass();

			arr[1].FDistance = 0;  // must be defined as zero if fDivision is set.
			// Major row: mantissa equal parts, each labelled and gridded.
			arr[1].FDivision = mantissa; // Distance

			arr[1].NSize     = 5;  // Size of the sub-rows
            arr[1].NLabelAlignmentType = 22; // TA_BASELINE|TA_CENTER
            arr[1].PDirection = new Point(1,-1); // Direction of the subrows
            arr[1].PPen      = pPen; // Pen for drawing the rows
            arr[1].PGridPen  = pPenGrid; // Pen for drawing the grid
            arr[1].BGrid     = true;
            arr[1].FLabelFont = new Font("Arial", 8);
            arr[1].NTypeOfLabel = 1;
            arr[1].SfLabelFormat = sfLabelFormat;
            arr[1].BLabelColor   = (SolidBrush)Brushes.Black;

            AxisSystemConfigClass props = ax.GetProperties();
            props.PsubY = arr; // The array that fully describes the row-section for the axis
            props.StDescriptionXText = Strings.Graph_MasterPos;
            props.NDescriptionXStyle = 1; // translate the text
            props.StDescriptionYText = stDescriptionYText;
            props.NDescriptionYStyle = 8; // substract the component
            // The y frontiers come exactly from the scaling and are not widened by the library.
            props.NForceFrontiers   = 0;  // Do not adjust the external frontiers
            props.YFrontiers        = frontiersSlave;
            
			ax.EditProperties(props);
        }

        /// <summary>
        /// Gives a new PlotLib one axis system with arrows, fonts and type converters. The 0..360
        /// frontiers are placeholders until SetMasterScale and SetSlaveScale run in UpdateObject.
        /// </summary>
        internal static void CreateStandardCAMPlotLibInstance(PlotLib pl)
        {
            Pen    pAxisPen = new Pen(Color.Black, 1);
            
            /* Set the frontiers for the x axis */
            object[] frontiersworld = new object[2];
            frontiersworld[0] = 0;
            frontiersworld[1] = 360;

            /* Set the frontiers for the y axis */
            object[] frontiersworldy = new object[2];
            frontiersworldy[0] = 0;
            frontiersworldy[1] = 360;

            IAxisSystemInterface _axis = pl.AddAxis();

            AxisSystemConfigClass props = new AxisSystemConfigClass();
            // Here the library is told to keep the frontiers as given.
            props.NForceFrontiers = 4;  // Do not adjust the frontiers

            props.PDirection = new Point(1,-1); // Direction
            props.PPen       = pAxisPen; // Pen for drawing the body of the axis-sytem
            props.PPosition  = new Point(-2,1); // Left lower edge of the axis

            props.XFrontiers = frontiersworld;
            props.YFrontiers = frontiersworldy;

            // Converter for universal double converting. The converter is required and may be adjusted to a specific needs.
            props.TcConverterX = new PlotLibTypeConverter ();
            props.TcConverterY = new PlotLibTypeConverter ();

            // Arrow settings 
            props.NPaintArrow = 1; // Paint arrow indicator at the x- and y-axis
            props.NArrowSize  = 3; // Size of the arrow

            // Font for the axis parts
            props.FDescriptionXFont = new Font("Arial", 8);
            props.FDescriptionYFont = new Font("Arial", 8);

            _axis.EditProperties(props);

            pl.BackColor = Color.WhiteSmoke;
        }

        #endregion

        /// <summary>
        /// Full refresh of all four plots from the editor's current CAM object: axes first, then
        /// curves, then repaint.
        /// </summary>
        public void UpdateObject()
        {
            // Updates are batched so the plots draw once after all axes and graphs are replaced.
            _plPosition.BeginUpdate();
            _plVelocity.BeginUpdate();
            _plAcceleration.BeginUpdate();
            _plJerk.BeginUpdate();

            // Only an ICAMObject2 exposes the velocity, acceleration and jerk extremes used below;
            // any other object leaves the plots as they were.
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
            if (co == null) return;
            SetMasterScale(_plPosition, co.Dimension);
			// Each scaling is updated before its SetSlaveScale call, because SetSlaveScale reads
			// the range back from it.
			_scalingPosition.UpdateScaling(co.Dimension.dSlaveStart, co.Dimension.dSlaveEnd);
			SetSlaveScale(_plPosition, Strings.Graph_SlavePos, _scalingPosition);

			SetMasterScale(_plVelocity, co.Dimension);
			_scalingVelocity.UpdateScaling(co.MinVelocity, co.MaxVelocity);
            double minValue, maxValue;
            _scalingVelocity.GetScaling(out minValue, out maxValue);
            // The red label appears when the scaled velocity range has an infinite or NaN end. The
            // same test is repeated for acceleration and jerk.
            _lVelocityInfinite.Visible = double.IsInfinity(minValue) || double.IsNaN(minValue) || double.IsInfinity(maxValue) || double.IsNaN(maxValue);

            SetSlaveScale(_plVelocity, Strings.Graph_SlaveVel, _scalingVelocity);
			
			SetMasterScale(_plAcceleration, co.Dimension);
			_scalingAcceleration.UpdateScaling(co.MinAcceleration, co.MaxAcceleration);
            _scalingAcceleration.GetScaling(out minValue, out maxValue);
            _lAccelerationInfinite.Visible = double.IsInfinity(minValue) || double.IsNaN(minValue) || double.IsInfinity(maxValue) || double.IsNaN(maxValue);
            SetSlaveScale(_plAcceleration, Strings.Graph_SlaveAcc, _scalingAcceleration);

			SetMasterScale(_plJerk, co.Dimension);
			_scalingJerk.UpdateScaling(co.MinJerk, co.MaxJerk);
            _scalingJerk.GetScaling(out minValue, out maxValue);
            _lJerkInfinite.Visible = double.IsInfinity(minValue) || double.IsNaN(minValue) || double.IsInfinity(maxValue) || double.IsNaN(maxValue);
            SetSlaveScale(_plJerk, Strings.Graph_SlaveJerk, _scalingJerk);		

			// Curves are rebuilt after the axes, since their data are plotted against the axis
			// system just configured.
			Graphs_Update();

            // Ends the batches opened at the top, then repaints each plot.
            _plPosition.EndUpdate();
            _plVelocity.EndUpdate();
            _plAcceleration.EndUpdate();
            _plJerk.EndUpdate();

            this._plPosition.Invalidate();
            this._plVelocity.Invalidate();
            this._plAcceleration.Invalidate();
            this._plJerk.Invalidate();
		}

		/// <summary>
		/// Drops a selection that no longer refers to a point or segment of the current CAM object,
		/// for example after the profile was replaced. Returns false when the selection was
		/// cleared.
		/// </summary>
		private bool CheckSelection()
		{
			ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
			
			// The loop breaks on the first equal point. Reaching the last index without a match
			// means the selected point is gone.
			if (_editor.Selection is ICAMPoint)
			{
				for (int i=0; i<co.NumberOfPoints; i++)
				{
					if(co.GetPoint(i).Equals(_editor.Selection) == true)
					{
						break;
					}
					// Checked after the equality test, so a match on the last index is still
					// accepted.
					if (i == co.NumberOfPoints-1)
					{
						_editor.Selection = null;
						return false;
					}
				}
			}
			else if (_editor.Selection is ICAMSegment)
			{
				for (int i=0; i<co.NumberOfSegments; i++)
				{
					if(co.GetSegment(i).Equals(_editor.Selection) == true)
					{
						break;
					}
					else if (i == co.NumberOfSegments-1)
					{
						_editor.Selection = null;
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Rebuilds all graphs of the four plots. The order of AddGraph calls fixes each graph's
		/// index: the sampled curve, then tappets (position only, if any), then the selection, then
		/// the point markers. The FillData calls at the end must use the same indices in the same
		/// order.
		/// </summary>
		private void Graphs_Update()
		{
			// Runs first so that a selected point is known to be one of the object's points; the
			// point arrays below are sized one smaller on that basis.
			CheckSelection();

            // Next graph index per plot, advanced in step with AddGraph order as FillData is
            // called.
            int iPos = 0;
            int iVel = 0;
            int iAcc = 0;
            int iJerk = 0;

			ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
            // Without an axis system on every plot or a CAM object, nothing is drawn and the
            // previous graphs stay.
            if ((_plPosition.GetAxis(0) == null) || (_plVelocity.GetAxis(0) == null)
                || (_plAcceleration.GetAxis(0) == null) || (_plJerk.GetAxis(0) == null) || (co == null))
            {
                return;
            }
            
            // Graph 0 of each plot is the sampled curve, drawn in that quantity's colour.
            _plPosition.ClearGraphList();
            GraphTypeConfigClass ptcPos = new GraphTypeConfigClass ();
            ptcPos.PPen = new Pen(Color.Black, 1);
            _plPosition.AddGraph(_plPosition.GetAxis(0), ptcPos);

            _plVelocity.ClearGraphList();
            GraphTypeConfigClass ptcVel = new GraphTypeConfigClass();
            ptcVel.PPen = new Pen(Color.Blue, 1);
            _plVelocity.AddGraph(_plVelocity.GetAxis(0), ptcVel);

            _plAcceleration.ClearGraphList();
            GraphTypeConfigClass ptcAcc = new GraphTypeConfigClass();
            ptcAcc.PPen = new Pen(Color.Green, 1);
            _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), ptcAcc);

            _plJerk.ClearGraphList();
            GraphTypeConfigClass ptcJerk = new GraphTypeConfigClass();
            ptcJerk.PPen = new Pen(Color.Orange, 1);
            _plJerk.AddGraph(_plJerk.GetAxis(0), ptcJerk);

            #region Tappets
            // Tappets are drawn only on the position plot: master value X against the slave value
            // the profile gives at X. All tracks are flattened into one series.
            object[][] daX = new object[1][];
            object[][] daY = new object[1][];
            int iNumTappets = 0;
            for (int i = 0; i < co.NumberOfTappetTracks; i++)
            {
                iNumTappets += co.GetTappetTrack(i).NumberOfTappets;
            }
            daX[0] = new object[iNumTappets];
            daY[0] = new object[iNumTappets];

            int index = 0;
            for (int i = 0; i < co.NumberOfTappetTracks; i++)
            {
                ICAMTappetTrack tt = co.GetTappetTrack(i);
                for (int j = 0; j < tt.NumberOfTappets; j++)
                {
                    ICAMTappet t = tt.GetTappet(j);
                    daX[0][index] = t.X;
                    // The y value comes from the profile, not from the tappet, so the marker sits
                    // on the curve.
                    daY[0][index] = co.CalcSlaveValue(t.X);
                    index++;
                }
            }
            // The tappet graph is added only when there is data, which is why FillData for it
            // below is equally conditional.
            if (iNumTappets > 0)
            {
                GraphTypeConfigClass gcPosTappet = new GraphTypeConfigClass();
                gcPosTappet.PPen = new Pen(Color.Gray, 1);
                gcPosTappet.NType = 6; // PaintStylePoints
                _plPosition.AddGraph(_plPosition.GetAxis(0), gcPosTappet);
            }
            #endregion Tappets

            #region Selection
            // Selection series for all four plots; filled later either with the selected point or
            // with the curve samples inside the selected segment.
            object[][] daSelX   = new object[1][];
            object[][] daSelY   = new object[1][];
            object[][] daSelVel = new object[1][];
            object[][] daSelAcc = new object[1][];
            object[][] daSelJerk= new object[1][];

            if(_editor.Selection != null)
            {
                GraphTypeConfigClass gcPosSel = new GraphTypeConfigClass();
                gcPosSel.PPen = new Pen(Color.Black, 4);
                GraphTypeConfigClass gcVelSel = new GraphTypeConfigClass();
                gcVelSel.PPen = new Pen(Color.Blue, 4);
                GraphTypeConfigClass gcAccSel = new GraphTypeConfigClass();
                gcAccSel.PPen = new Pen(Color.Green, 4);
                GraphTypeConfigClass gcJerkSel = new GraphTypeConfigClass();
                gcJerkSel.PPen = new Pen(Color.Orange, 4);

                // A selected point is drawn as a single marker in a 4-pixel pen. Its two slots
                // both receive the same values later.
                if(_editor.Selection is ICAMPoint)
				{
					daSelX[0] = new object[2];
					daSelY[0] = new object[2];
					daSelVel[0] = new object[2];
					daSelAcc[0] = new object[2];
					daSelJerk[0] = new object[2];
					gcPosSel.NType = 6;
					gcVelSel.NType = 6;
					gcAccSel.NType = 6;
					gcJerkSel.NType = 6;
				}
				else if (_editor.Selection is ICAMSegment)
				{
					// A selected segment is drawn as a thick line over the samples that fall
					// inside it.
					gcPosSel.NType = 1;
					gcVelSel.NType = 1;
					gcAccSel.NType = 1;
					gcJerkSel.NType = 1;
				}

                _plPosition.AddGraph(_plPosition.GetAxis(0), gcPosSel);
                _plVelocity.AddGraph(_plVelocity.GetAxis(0), gcVelSel);
                _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), gcAccSel);
                _plJerk.AddGraph(_plJerk.GetAxis(0), gcJerkSel);
            }
            #endregion Selection

            #region Points
            object[][] daPointX   = new object[1][];
            object[][] daPointY   = new object[1][];
            object[][] daPointVel = new object[1][];
            object[][] daPointAcc = new object[1][];
            object[][] daPointJerk= new object[1][];

            // The selected point is left out of the normal markers so it appears only in its
            // highlighted form.
            int iPointsCount = co.NumberOfPoints;
            if(_editor.Selection is ICAMPoint)
            {
                iPointsCount--;
            }

            daPointX[0]   = new object[iPointsCount];
            daPointY[0]   = new object[iPointsCount];
            daPointVel[0] = new object[iPointsCount];
            daPointAcc[0] = new object[iPointsCount];
            daPointJerk[0]= new object[iPointsCount];

            index = 0;
            for(int i=0; i<co.NumberOfPoints; i++)
            {
                ICAMPoint p = co.GetPoint(i);
                // Skips the selected point; index counts only the points written, ending at
                // iPointsCount.
                if(p.Equals(_editor.Selection)) continue;
                daPointX[0][index]   = p.X;
                daPointY[0][index]   = p.Y;
                daPointVel[0][index] = p.V;
                daPointAcc[0][index] = p.A;
                daPointJerk[0][index]= p.J;
                index++;
            }
            #endregion Points

            #region Grid
            object[][] daGridX   = new object[1][];
            object[][] daGridY   = new object[1][];
            object[][] daGridVel = new object[1][];
            object[][] daGridAcc = new object[1][];
            object[][] daGridJerk= new object[1][];
            daGridX[0]   = new object[_iNumberOfGridPoints];
            daGridY[0]   = new object[_iNumberOfGridPoints];
            daGridVel[0] = new object[_iNumberOfGridPoints];
            daGridAcc[0] = new object[_iNumberOfGridPoints];
            daGridJerk[0]= new object[_iNumberOfGridPoints];

            // Step of one 200th of the master span, starting at dMasterStart. For a span 0..360
            // the step is 1.8 and the samples are 0, 1.8, ... 358.2.
            double stepX = (co.Dimension.dMasterEnd-co.Dimension.dMasterStart)/200.0;
            double actX  = co.Dimension.dMasterStart;
            int iMarkOptCounter = 0;
            for(int i=0; i<_iNumberOfGridPoints; i++)
            {
                // First pass only counts the samples inside the selected segment, to size its
                // arrays.
                if((_editor.Selection is ICAMSegment)
                    && (((ICAMSegment)_editor.Selection).IsInside(actX) == true))
                {
                    iMarkOptCounter++;
                }
                daGridX[0][i]   = actX;
                daGridY[0][i]   = co.CalcSlaveValue(actX);
                daGridVel[0][i] = co.CalcVelValue(actX);
                daGridAcc[0][i] = co.CalcAccValue(actX);
                daGridJerk[0][i]= co.CalcJerkValue(actX);
                actX += stepX;
            }

            // Second pass repeats the same stepping from dMasterStart so it visits exactly the
            // samples counted above and copies their values.
            if(iMarkOptCounter > 0)
            {
                daSelX[0]    = new object[iMarkOptCounter];
                daSelY[0]    = new object[iMarkOptCounter];
                daSelVel[0]  = new object[iMarkOptCounter];
                daSelAcc[0]  = new object[iMarkOptCounter];
                daSelJerk[0] = new object[iMarkOptCounter];

                actX = co.Dimension.dMasterStart;
                iMarkOptCounter = 0;
                for(int i=0; i<_iNumberOfGridPoints; i++)
                {
                    if((_editor.Selection is ICAMSegment)
                        && (((ICAMSegment)_editor.Selection).IsInside(actX) == true))
                    {
                        daSelX[0][iMarkOptCounter]    = actX;
                        daSelY[0][iMarkOptCounter]    = co.CalcSlaveValue(actX);
                        daSelVel[0][iMarkOptCounter]  = co.CalcVelValue(actX);
                        daSelAcc[0][iMarkOptCounter]  = co.CalcAccValue(actX);
                        daSelJerk[0][iMarkOptCounter] = co.CalcJerkValue(actX);
                        iMarkOptCounter++;
                    }
                    actX += stepX;
                }
            }
            #endregion

            // Add position for the additional lines
			GraphTypeConfigClass _ptcGr = new GraphTypeConfigClass();
            _ptcGr.PPen = new Pen(Color.Black, 1);
            _ptcGr.NType = 6;
			// The point marker graphs (type 6) are added last, after tappets and selection, so
			// they take the highest indices.
			_plPosition.AddGraph(_plPosition.GetAxis(0), _ptcGr);
            // Add velocity for the additional lines
			GraphTypeConfigClass _ptcGrv = new GraphTypeConfigClass();
            _ptcGrv.PPen = new Pen(Color.Blue, 1);
            _ptcGrv.NType = 6;
			_plVelocity.AddGraph(_plVelocity.GetAxis(0), _ptcGrv);
            // Add acceleration for the additional lines
			GraphTypeConfigClass _ptcGra = new GraphTypeConfigClass();
            _ptcGra.PPen = new Pen(Color.Green, 1);
            _ptcGra.NType = 6;
			_plAcceleration.AddGraph(_plAcceleration.GetAxis(0), _ptcGra);
            // Add jerk for the additional lines
			GraphTypeConfigClass _ptcGrj = new GraphTypeConfigClass();
            _ptcGrj.PPen = new Pen(Color.Orange, 1);
            _ptcGrj.NType = 6;
			_plJerk.AddGraph(_plJerk.GetAxis(0), _ptcGrj);

			// Graph 0 of each plot receives the sampled curve.
			_plPosition.FillData(iPos++, daGridX, daGridY);
			_plVelocity.FillData(iVel++, daGridX, daGridVel);
			_plAcceleration.FillData(iAcc++, daGridX, daGridAcc);
			_plJerk.FillData(iJerk++, daGridX, daGridJerk);
	
			// Fills the tappet graph only when it was added, keeping later indices aligned.
			if(iNumTappets > 0)
			{
				_plPosition.FillData(iPos++, daX, daY);
			}

			// With a selection, the selection graph comes before the point markers in every plot,
			// matching their AddGraph order.
			if(_editor.Selection != null)
			{
				if(_editor.Selection is ICAMPoint)
				{
					ICAMPoint actSelPoint = (ICAMPoint) _editor.Selection;
					// Both slots of the two-element point series get the selected point's values.
					daSelX[0][0] = daSelX[0][1] = actSelPoint.X;
					daSelY[0][0] = daSelY[0][1] = actSelPoint.Y;
					daSelVel[0][0] = daSelVel[0][1] = actSelPoint.V;
					daSelAcc[0][0] = daSelAcc[0][1] = actSelPoint.A;
					daSelJerk[0][0] = daSelJerk[0][1] = actSelPoint.J;
				}
				// Segments and points that are not ICAMPoint2 take this branch.
				if(_editor.Selection is ICAMSegment || (_editor.Selection is ICAMPoint && !(_editor.Selection is ICAMPoint2)))
				{
					_plPosition.FillData  (iPos++, daSelX, daSelY);
					_plVelocity.FillData  (iVel++, daSelX, daSelVel);
					_plAcceleration.FillData    (iAcc++, daSelX, daSelAcc);
					_plJerk.FillData      (iJerk++, daSelX, daSelJerk);
					_plPosition.FillData  (iPos++, daPointX, daPointY);
					_plVelocity.FillData  (iVel++, daPointX, daPointVel);
					_plAcceleration.FillData    (iAcc++, daPointX, daPointAcc);
					_plJerk.FillData      (iJerk++, daPointX, daPointJerk);
				}
				else if(_editor.Selection is ICAMPoint)
				{
					// Same indices and order as the branch above: selection first, then the
					// remaining points, in each plot.
					_plPosition.FillData(iPos, daSelX, daSelY);
					iPos++;
					_plPosition.FillData(iPos++, daPointX, daPointY);
					_plVelocity.FillData(iVel, daSelX, daSelVel);
					iVel ++;
					_plVelocity.FillData(iVel++, daPointX, daPointVel);
					_plAcceleration.FillData(iAcc, daSelX, daSelAcc);
					iAcc++;
					_plAcceleration.FillData(iAcc++, daPointX, daPointAcc);
					_plJerk.FillData(iJerk, daSelX, daSelJerk);
					iJerk++;
					_plJerk.FillData(iJerk++, daPointX, daPointJerk);
				}
			}
			else
			{
				_plPosition.FillData(iPos++, daPointX, daPointY);
				_plVelocity.FillData(iVel++, daPointX, daPointVel);
				_plAcceleration.FillData(iAcc++, daPointX, daPointAcc);
				_plJerk.FillData(iJerk++, daPointX, daPointJerk);
			}
		}

		/// <summary>
		/// Fits the position plot into its picture box. The view inset is 40 pixels narrower,
		/// shifted 30 pixels right and 5 down.
		/// </summary>
		private void Resize_Position(object o, EventArgs e)
		{
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;

			if (co != null)
			{
				// When the slave range does not cross zero (product of the ends at or above zero),
				// 20 more pixels of height are taken off the drawing area. The velocity,
				// acceleration and jerk resizes use the same test on their own extremes.
				if (co.Dimension.dSlaveStart * co.Dimension.dSlaveEnd >= 0)
				{
					_plPosition.ResizeView(new Point(this._pbPosition.Width - 40, this._pbPosition.Height - 20 - 5), this._pbPosition.Width, this._pbPosition.Height - 5, true);
				}
				else
				{
					_plPosition.ResizeView(new Point(this._pbPosition.Width - 40, this._pbPosition.Height - 5), this._pbPosition.Width, this._pbPosition.Height - 5, true);
				}
				// A null CAM object skips both the fit and the move.
				_plPosition.MoveView(new Point(30, 0), 0, 5);
				_plPosition.Invalidate();
			}
		}

		/// <summary>
		/// Same layout rule as Resize_Position, tested on MinVelocity and MaxVelocity.
		/// </summary>
		private void Resize_Velocity(object o, EventArgs e)
		{
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
			if (co != null)
			{
				if (co.MaxVelocity * co.MinVelocity >= 0)
				{
					_plVelocity.ResizeView(new Point(this._pbVelocity.Width - 40, this._pbVelocity.Height - 20 - 5), this._pbVelocity.Width, this._pbVelocity.Height - 5, true);
				}
				else
				{
					_plVelocity.ResizeView(new Point(this._pbVelocity.Width - 40, this._pbVelocity.Height - 5), this._pbVelocity.Width, this._pbVelocity.Height - 5, true);
				}
				_plVelocity.MoveView(new Point(30, 0), 0, 5);
				_plVelocity.Invalidate();
			}
		}

		/// <summary>
		/// Same layout rule as Resize_Position, tested on MinAcceleration and MaxAcceleration.
		/// </summary>
		private void Resize_Acceleration(object o, EventArgs e)
		{
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
            if (co != null)
			{
				if (co.MaxAcceleration * co.MinAcceleration >= 0)
				{
					_plAcceleration.ResizeView(new Point(this._pbAcceleration.Width - 40, this._pbAcceleration.Height - 20 - 5), this._pbAcceleration.Width, this._pbAcceleration.Height - 5, true);
				}
				else
				{
					_plAcceleration.ResizeView(new Point(this._pbAcceleration.Width - 40, this._pbAcceleration.Height - 5), this._pbAcceleration.Width, this._pbAcceleration.Height - 5, true);
				}
				_plAcceleration.MoveView(new Point(30, 0), 0, 5);
				_plAcceleration.Invalidate();
			}
		}

		/// <summary>
		/// Same layout rule as Resize_Position, tested on MinJerk and MaxJerk; 2 * 10 gives the
		/// same 20 pixels.
		/// </summary>
		private void Resize_Jerk(object o, EventArgs e)
		{
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
			if (co != null)
			{
				if (co.MaxJerk * co.MinJerk >= 0)
				{
					_plJerk.ResizeView(new Point(this._pbJerk.Width - 40, this._pbJerk.Height - 2 * 10 - 5), this._pbJerk.Width, this._pbJerk.Height - 5, true);
				}
				else
				{
					_plJerk.ResizeView(new Point(this._pbJerk.Width - 40, this._pbJerk.Height - 5), this._pbJerk.Width, this._pbJerk.Height - 5, true);
				}
				_plJerk.MoveView(new Point(30, 0), 0, 5);
				_plJerk.Invalidate();
			}
		}

		#region Public methods

		#region coordinate transformation
        // *** Methods for receiving position for child control in the CAM graph mark ***

        public Point CamCoordinatesToAbsoluteCoordinates(PointF camCoordinates, GraphType graphType)
        {
            // Maps a point in CAM units on the chosen plot to screen coordinates; an unknown
            // GraphType gives Point.Empty.
            PointF relativePosition;
            PlotLib plotLib = null;
            Point absolutePosition = Point.Empty;

            switch (graphType)
            {
                case GraphType.Position:
                    plotLib = this._plPosition;
                    break;
                case GraphType.Velocity:
                    plotLib = this._plVelocity;
                    break;
                case GraphType.Acceleration:
                    plotLib = this._plAcceleration;
                    break;
                case GraphType.Jerk:
                    plotLib = this._plJerk;
                    break;
                default:
                    return absolutePosition;
            }

            // function VirtualToReal is needed to map from virtual Position back to real coordinates
            IAxisSystemInterface2 axis = plotLib.GetGraph(0).GetAxisSystem() as IAxisSystemInterface2;
            if (axis != null)
            {
                relativePosition = axis.VirtualToReal(camCoordinates, plotLib);

                // we need to calculate real position according to relativePosition because we are doing a mark over the original equipment
                if (plotLib.InvokeRequired)
                {
                    // PointToScreen is run on the plot's UI thread when the caller is on another
                    // thread; Invoke blocks until it has set absolutePosition.
                    plotLib.Invoke((Action)delegate
                    {
                        absolutePosition = plotLib.PointToScreen(Point.Round(relativePosition));
                    });
                }
                else
                {
                    absolutePosition = plotLib.PointToScreen(Point.Round(relativePosition));
                }
            }

            

            return absolutePosition;
        }
        #endregion

		#region Position events

        #region MouseDown
        /// <summary>
        /// Pointer tool, left button: selects what lies under the mouse on the position plot and,
        /// for a point, arms a drag. Plain press arms a slave-value drag; Shift arms a master-value
        /// drag.
        /// </summary>
        private void eh_plPosition_MouseDown(object sender, MouseEventArgs e)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(e.Button == MouseButtons.Left)
            {
                bool bNothingSelected = true;
                if(item == CAMEditor.s_pointerToolBoxItem) // Selector
                {
                    // Press time for the 300 ms test in MouseUp.
                    _dtTimeClick = DateTime.Now;
                    ICAMObject co = _editor.GetCAMObject(false);
                    // Selection is set even when nothing was hit, which clears it.
                    object found = ObjectWithPosition(new Point(e.X,e.Y), co);
                    _editor.Selection = found;
                    bNothingSelected = false;

					ICAMPoint sPoint = found as ICAMPoint;
					if(sPoint != null)
					{
                        ICAMPoint2 p2 = found as ICAMPoint2;
						// A plain ICAMPoint is always draggable; an ICAMPoint2 only when its slave
						// value is editable.
						if(p2 == null || p2.IsYEditable)
						{
							if((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
							{
								// Offset example: point Y 10.0, click at 10.4 gives _fdiff 0.4;
								// moving the mouse to 12.4 later sets Y to 12.0.
								_iMouseDragState = 1;
								CAMPoint.X = (float) sPoint.X;
								CAMPoint.Y = (float) sPoint.Y;
								ClickedPoint = RealToVirtualPosition(e.X, e.Y);
								_fdiff = ClickedPoint.Y - CAMPoint.Y;
								Cursor = Cursors.Cross;
								return;
							}
						}
						// A Shift drag changes only the master value, so it is allowed regardless
						// of IsYEditable.
						if((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
						{
							_iMouseDragState = 2;
							CAMPoint.X = (float) sPoint.X;
							CAMPoint.Y = (float) sPoint.Y;
							ClickedPoint = RealToVirtualPosition(e.X, e.Y);
							_fdiff = ClickedPoint.X - CAMPoint.X;
							Cursor = Cursors.Cross;
							return;
						}			
					}
				}
				// Only a press with some other tool reaches this with the flag still true and
				// clears the selection.
				if(bNothingSelected)
				{
					_editor.Selection = null;
				}
			}
		}

		/// <summary>
		/// Converts plot pixels to CAM units through the position plot's graph 0 axis.
		/// </summary>
		private PointF RealToVirtualPosition(int PointX, int PointY)
		{
			Point p = new Point(PointX,PointY);
			IAxisSystemInterface axis = _plPosition.GetGraph(0).GetAxisSystem();
			return axis.RealToVirtual(p, _plPosition);
		}

		#endregion

        #region MouseClick
        /// <summary>
        /// Point tool, left click: inserts a new point at the clicked master and slave values,
        /// provided the click lies inside the profile's master and slave bounds.
        /// </summary>
        private void eh_plPosition_MouseClick(object sender, MouseEventArgs e)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(e.Button == MouseButtons.Left && item == CAMEditor.s_pointToolBoxItem) // Point
			{
				_editor.Selection = null;

				Point p = new Point(e.X,e.Y);
				IAxisSystemInterface axis = _plPosition.GetGraph(0).GetAxisSystem();
                PointF virt = axis.RealToVirtual(p, _plPosition);
				ICAMObject co = _editor.GetCAMObject(true);
				// The position plot needs the click inside both the master and slave ranges; the
				// other plots check the master range only.
				if(co != null && co.Dimension.dMasterStart <= virt.X
					&& co.Dimension.dMasterEnd >= virt.X
					&& co.Dimension.dSlaveStart <= virt.Y
					&& co.Dimension.dSlaveEnd >= virt.Y)
				{
					// Undo snapshot is saved before the point is inserted, so undo restores the
					// profile without it.
					_editor.SaveCAMForUndo(co);
					ICAMSegment s = co.GetSegmentWithPoint(virt.X);
                    // Velocity, acceleration and jerk of the new point are taken from the segment
                    // at that master value, so only the slave value changes the curve's shape.
                    co.InsertPoint((double)virt.X, (double)virt.Y, s.GetV(virt.X), s.GetA(virt.X), s.GetJ(virt.X));
					_editor.ResetToolBox();
				}
				// Redraws even when the click was outside the bounds, because the selection was
				// cleared above.
				UpdateObject();
			}
		}
		#endregion

        #region MouseMove
        /// <summary>
        /// With no drag, updates the cursor for the active tool; during a drag, moves the grabbed
        /// point to follow the mouse.
        /// </summary>
        private void eh_plPosition_MouseMove(object sender, MouseEventArgs e)
		{
			// A move that arrives while an update from this handler is still running is ignored.
			if(_bUpdatingGraph==false)
			{
				// The hand cursor marks a hit object for the pointer tool; the cross marks a valid
				// insert position for the point tool.
				if(_iMouseDragState == 0)
				{
                    IToolBoxItem item = _editor.SelectedToolBoxItem;
                    if(item == CAMEditor.s_pointerToolBoxItem)
					{
						Point p = new Point(e.X,e.Y);
						ICAMObject co = _editor.GetCAMObject(false);
						object found = ObjectWithPosition(p, co);
						if(found != null)
						{
							Cursor = _cursorFinger;
						}
						else if(Cursor != Cursors.Default)
						{
							Cursor = Cursors.Default;
						}
					}
					else if(item == CAMEditor.s_pointToolBoxItem) // Point
					{
						Point p = new Point(e.X,e.Y);
						IAxisSystemInterface axis = _plPosition.GetGraph(0).GetAxisSystem();
						PointF virt = axis.RealToVirtual(p, _plPosition);
						ICAMObject co = _editor.GetCAMObject(false);
						if(co != null && co.Dimension.dMasterStart <= virt.X
							&& co.Dimension.dMasterEnd >= virt.X
							&& co.Dimension.dSlaveStart <= virt.Y
							&& co.Dimension.dSlaveEnd >= virt.Y)
						{
							Cursor = Cursors.Cross;
						}
						else
						{
							Cursor = Cursors.Default;
						}
					}
				}
				else if(_iMouseDragState > 0)
				{
					// Flag is raised before the update so nested MouseMove events are skipped, and
					// cleared right after.
					_bUpdatingGraph = true;
					UpdateGraphWithActualPosition(CAMPoint, e.X, e.Y);
				}
				_bUpdatingGraph = false;
			}
		}

		/// <summary>
		/// Hit-tests the position plot at pixel p. A point wins if its pixel position is within 10
		/// pixels; otherwise the segment under the mouse wins if its curve passes within 5 pixels
		/// vertically; else null.
		/// </summary>
		private object ObjectWithPosition(Point p, ICAMObject co)
		{
			IAxisSystemInterface axis = _plPosition.GetGraph(0).GetAxisSystem();
			PointF virt = axis.RealToVirtual(p, _plPosition);
            // Only the point closest in master value is checked, and only if it is an ICAMPoint2.
            var closestPointToMouse = co.GetClosestPoint(virt.X) as ICAMPoint2;
			ICAMSegment seg = co.GetSegmentWithPoint(virt.X);
			object obj = null;
            IAxisSystemInterface2 axis2 = axis as IAxisSystemInterface2;
            if (axis2 != null)
            {
                if (closestPointToMouse != null)
                {
                    PointF fCAM = new PointF((float)closestPointToMouse.X, (float)closestPointToMouse.Y);
                    PointF realCAMPt = axis2.VirtualToReal(fCAM, _plPosition);
                    // Squared pixel distance under 100 means within 10 pixels. For a point drawn
                    // at (105, 50) and the mouse at (100, 55): 25 + 25 = 50, so it hits.
                    if (Math.Pow(realCAMPt.X - p.X, 2) + Math.Pow(realCAMPt.Y - p.Y, 2) < 100)
                    {
                        obj = closestPointToMouse;
                    }
                }

                // A segment is tried only when no point was hit, so points take priority over the
                // curve beneath them.
                if (obj == null && seg != null)
                {
                    float fSeg = (float)seg.GetY(virt.X);
                    PointF fSegPt = new PointF(virt.X, fSeg);
                    // The curve's slave value at the mouse master value is turned back into pixels
                    // and compared with the mouse y.
                    if (Math.Abs(axis2.VirtualToReal(fSegPt, _plPosition).Y - p.Y) < 5)
                    {
                        obj = seg;
                    }
                }
            }
			return obj;
		}
		#endregion

        #region MouseUp
        /// <summary>
        /// Ends any drag. The point is moved once more to the release position only if the button
        /// was held longer than 300 ms, so a quick click does not shift it.
        /// </summary>
        private void eh_plPosition_MouseUp(object sender, MouseEventArgs e)
		{
			TimeSpan ts = DateTime.Now - _dtTimeClick;
			if(e.Button == MouseButtons.Left &&
				ts.TotalMilliseconds > 300 &&
				_iMouseDragState != 0)
			{
				UpdateGraphWithActualPosition(CAMPoint, e.X, e.Y);
			}
			// Resets the shared drag state whether or not the final move happened.
			_iMouseDragState = 0;
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Moves the selected point to follow the mouse during a drag on the position plot. The
		/// selection is cloned, one coordinate is set from the mouse less the grab offset, and the
		/// clone replaces the point.
		/// </summary>
		private void UpdateGraphWithActualPosition(PointF VirCAMPoint, int pointX, int pointY)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            // Works only with a point selection and the pointer tool.
            if(this._editor.Selection != null
                && this._editor.Selection is ICAMPoint
                && item == CAMEditor.s_pointerToolBoxItem)
			{
				Point p = new Point(pointX,pointY);
				IAxisSystemInterface axis = _plPosition.GetGraph(0).GetAxisSystem();
				PointF virtualPoint = axis.RealToVirtual(p, _plPosition);
				// The clone is edited and written back through ModifyPoint, so the stored point is
				// replaced rather than changed directly.
				ICAMPoint newPoint = (ICAMPoint) ((System.ICloneable) this._editor.Selection).Clone();
				ICAMObject co = _editor.GetCAMObject(true);

				if(newPoint != null && co != null)
				{
					if(_iMouseDragState == 1 || _iMouseDragState == 2)
					{
						// First update of a drag (state 1 or 2) saves one undo snapshot and
						// advances to 3 or 4. A whole drag therefore undoes in one step.
						_editor.SaveCAMForUndo(co);
						if(_iMouseDragState == 1)
						{
							_iMouseDragState = 3;
						}
						else if(_iMouseDragState == 2)
						{
							_iMouseDragState = 4;
						}
					}
					// States 1 and 3 keep the master value from MouseDown and move the slave
					// value; 2 and 4 keep the slave value and move the master value. Results are
					// clamped to plus or minus 1E10.
					if(_iMouseDragState == 1 || _iMouseDragState == 3)
					{
                        newPoint.X = VirCAMPoint.X;
                        newPoint.Y = Math.Min(1E10, Math.Max(-1E10, virtualPoint.Y - _fdiff));
					}
					else if(_iMouseDragState == 2 || _iMouseDragState == 4)
					{
                        newPoint.X = Math.Min(1E10, Math.Max(-1E10, virtualPoint.X - _fdiff));
                        newPoint.Y = VirCAMPoint.Y;
					}
					// The index is looked up with the old selection before ModifyPoint runs.
					int iIndex = co.GetIndexOfPoint((ICAMPoint)this._editor.Selection);
                    co.ModifyPoint(iIndex, newPoint);
                    // Reselects the point now stored at that index, so the selection refers to the
                    // object held in the profile.
                    _editor.Selection = co.GetPoint(iIndex);
				}
				// Redraws on every drag step.
				UpdateObject();
			}
		}
		#endregion

		#endregion Position events

		#region Velocity events

		#region MouseDown
		/// <summary>
		/// Same selection and drag arming as the position plot, using the velocity value V and
		/// IsVEditable. A plain drag also puts the velocity scaling into edit mode.
		/// </summary>
		private void eh_plVelocity_MouseDown(object sender, MouseEventArgs e)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(e.Button == MouseButtons.Left)
            {
                bool bNothingSelected = true;
                if(item == CAMEditor.s_pointerToolBoxItem) // Selector
                {
                    _dtTimeClick = DateTime.Now;
                    ICAMObject co = _editor.GetCAMObject(false);
                    Object found = ObjectWithVelocity(new Point(e.X,e.Y), co);
                    _editor.Selection = found;
                    bNothingSelected = false;

					ICAMPoint sPoint = found as ICAMPoint;
					if(sPoint != null)
					{
                        ICAMPoint2 p2 = found as ICAMPoint2;
						if(p2 == null || p2.IsVEditable)
						{
							if((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
							{
								_iMouseDragState = 1;
								CAMPoint.X = (float) sPoint.X;
								CAMPoint.Y = (float) sPoint.V;
								ClickedPoint = RealToVirtualVelocity(e.X, e.Y);
								_fdiff = ClickedPoint.Y - CAMPoint.Y;
								Cursor = Cursors.Cross;
								// In edit mode the velocity scaling follows dragged values through
								// UpdateDynamicY; MouseUp returns it to display mode.
								_scalingVelocity.SetEditMode();
								return;
							}
						}
						// The Shift branch does not return, but bNothingSelected is already false,
						// so the check below does nothing.
						if((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
						{
							_iMouseDragState = 2;
							CAMPoint.X = (float) sPoint.X;
							CAMPoint.Y = (float) sPoint.V;
							ClickedPoint = RealToVirtualVelocity(e.X, e.Y);
							_fdiff = ClickedPoint.X - CAMPoint.X;
							Cursor = Cursors.Cross;

						}			
					}
				}
				if(bNothingSelected)
				{
					_editor.Selection = null;
				}
			}
		}

		/// <summary>
		/// Converts plot pixels to CAM units through the velocity plot's graph 0 axis.
		/// </summary>
		private PointF RealToVirtualVelocity(int PointX, int PointY)
		{
			Point p = new Point(PointX,PointY);
			IAxisSystemInterface axis = _plVelocity.GetGraph(0).GetAxisSystem();
			return axis.RealToVirtual(p, _plVelocity);
		}
		#endregion

        #region MouseClick
        /// <summary>
        /// Point tool on the velocity plot: inserts a point at the clicked master value with the
        /// clicked velocity, taking Y, A and J from the segment there.
        /// </summary>
        private void eh_plVelocity_MouseClick(object sender, MouseEventArgs e)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(e.Button == MouseButtons.Left && item == CAMEditor.s_pointToolBoxItem) // Point
			{
				_editor.Selection = null;

				Point p = new Point(e.X,e.Y);
				IAxisSystemInterface axis = _plVelocity.GetGraph(0).GetAxisSystem();
				PointF virt = axis.RealToVirtual(p, _plVelocity);
				ICAMObject co = _editor.GetCAMObject(true);
				// Only the master range is checked here; the velocity value itself is not bounded.
				if(co != null && co.Dimension.dMasterStart <= virt.X
					&& co.Dimension.dMasterEnd >= virt.X)
				{
					_editor.SaveCAMForUndo(co);
					ICAMSegment s = co.GetSegmentWithPoint(virt.X);
                    // Argument order follows the position handler: master, slave, velocity,
                    // acceleration, jerk.
                    co.InsertPoint((double)virt.X, s.GetY(virt.X), (double)virt.Y, s.GetA(virt.X), s.GetJ(virt.X));
					_editor.ResetToolBox();
				}
				UpdateObject();
			}
		}
		#endregion

        #region MouseMove
        /// <summary>
        /// Same cursor and drag logic as the position plot's MouseMove, using the velocity hit test
        /// and drag update.
        /// </summary>
        private void eh_plVelocity_MouseMove(object sender, MouseEventArgs e)
		{
			if(_bUpdatingGraph==false)
			{
				if(_iMouseDragState == 0)
				{
                    IToolBoxItem item = _editor.SelectedToolBoxItem;
                    if(item == CAMEditor.s_pointerToolBoxItem)
					{
						Point p = new Point(e.X,e.Y);
						ICAMObject co = _editor.GetCAMObject(false);
						object found = ObjectWithVelocity(p, co);
						if(found != null)
						{
							Cursor = _cursorFinger;
						}
						else if(Cursor != Cursors.Default)
						{
							Cursor = Cursors.Default;
						}
					}
					else if(item == CAMEditor.s_pointToolBoxItem) // Point
					{
						Point p = new Point(e.X,e.Y);
						IAxisSystemInterface axis = _plVelocity.GetGraph(0).GetAxisSystem();
						PointF virt = axis.RealToVirtual(p, _plVelocity);
						ICAMObject co = _editor.GetCAMObject(false);
						if(co != null && co.Dimension.dMasterStart <= virt.X
							&& co.Dimension.dMasterEnd >= virt.X)
						{
							Cursor = Cursors.Cross;
						}
						else
						{
							Cursor = Cursors.Default;
						}
					}
				}
				else if(_iMouseDragState > 0)
				{
					_bUpdatingGraph = true;
					UpdateGraphWithActualVelocity(CAMPoint, e.X, e.Y);
				}
				_bUpdatingGraph = false;
			}
		}

		/// <summary>
		/// Velocity version of the drag update: states 1 and 3 change V, states 2 and 4 change the
		/// master value, with the same undo and clamping rules.
		/// </summary>
		private void UpdateGraphWithActualVelocity(PointF VirCAMPoint, int pointX, int pointY)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(this._editor.Selection != null
                && this._editor.Selection is ICAMPoint
                && item == CAMEditor.s_pointerToolBoxItem)
			{
				Point p = new Point(pointX,pointY);
				IAxisSystemInterface axis = _plVelocity.GetGraph(0).GetAxisSystem();
				PointF virtualPoint = axis.RealToVirtual(p, _plVelocity);
				ICAMPoint newPoint = (ICAMPoint) ((System.ICloneable) this._editor.Selection).Clone();
				ICAMObject c = _editor.GetCAMObject(true);

				if(newPoint != null && c != null)
				{
					if(_iMouseDragState == 1 || _iMouseDragState == 2)
					{
						_editor.SaveCAMForUndo(c);
						if(_iMouseDragState == 1)
						{
							_iMouseDragState = 3;
						}
						else if(_iMouseDragState == 2)
						{
							_iMouseDragState = 4;
						}
					}
					if(_iMouseDragState == 1 || _iMouseDragState == 3)
					{
                        newPoint.X = VirCAMPoint.X;
                        newPoint.V = Math.Min(1E10, Math.Max(-1E10, virtualPoint.Y - _fdiff));
					}
					else if(_iMouseDragState == 2 || _iMouseDragState == 4)
					{
                        newPoint.X = Math.Min(1E10, Math.Max(-1E10, virtualPoint.X - _fdiff));
                        newPoint.V = VirCAMPoint.Y;
					}
					int iIndex = c.GetIndexOfPoint((ICAMPoint)this._editor.Selection);
					c.ModifyPoint(iIndex, newPoint);
					// Lets the velocity scaling take in the new value, so the axis can follow the
					// drag while edit mode is on.
					_scalingVelocity.UpdateDynamicY(newPoint.V);
					_editor.Selection = c.GetPoint(iIndex);
				}
				UpdateObject();
			}
		}

		/// <summary>
		/// Velocity-plot hit test with the same 10-pixel point and 5-pixel segment rules, comparing
		/// against V and the segment's GetV.
		/// </summary>
		private object ObjectWithVelocity(Point p, ICAMObject c)
		{
			IAxisSystemInterface axis = _plVelocity.GetGraph(0).GetAxisSystem();
			PointF virt = axis.RealToVirtual(p, _plVelocity);
            var closestPointToMouse = c.GetClosestPoint(virt.X) as ICAMPoint2;
			ICAMSegment seg = c.GetSegmentWithPoint(virt.X);
			Object obj = null;
            IAxisSystemInterface2 axis2 = axis as IAxisSystemInterface2;
            if (axis2 != null)
            {
                if (closestPointToMouse != null)
                {
                    PointF fCAM = new PointF((float)closestPointToMouse.X, (float)closestPointToMouse.V);
                    PointF realCAMPt = axis2.VirtualToReal(fCAM, _plVelocity);
                    if (Math.Pow(realCAMPt.X - p.X, 2) + Math.Pow(realCAMPt.Y - p.Y, 2) < 100)
                    {
                        obj = closestPointToMouse;
                    }
                }

                if (obj == null && seg != null)
                {
                    float fSeg = (float)seg.GetV(virt.X);
                    PointF fSegPt = new PointF(virt.X, fSeg);
                    if (Math.Abs(axis2.VirtualToReal(fSegPt, _plVelocity).Y - p.Y) < 5)
                    {
                        obj = seg;
                    }
                }
            }
			return obj;
		}
		#endregion

        #region MouseUp
        /// <summary>
        /// Ends a velocity drag like the position MouseUp. It also leaves edit mode and redraws, so
        /// the axis range is recomputed from the profile's own extremes.
        /// </summary>
        private void eh_plVelocity_MouseUp(object sender, MouseEventArgs e)
		{
			TimeSpan ts = DateTime.Now - _dtTimeClick;
			if(e.Button == MouseButtons.Left &&
				ts.TotalMilliseconds > 300 &&
				_iMouseDragState != 0)
			{
				UpdateGraphWithActualVelocity(CAMPoint, e.X, e.Y);
			}
			// Runs on every release, including ones where no drag was started.
			_scalingVelocity.SetDisplayMode();
			_iMouseDragState = 0;
			UpdateObject();
		}
		#endregion
		
		#endregion Velocity events

		#region Acceleration events

		#region MouseDown
		/// <summary>
		/// Same selection and drag arming as the position plot, using acceleration A and
		/// IsAEditable; a plain drag puts the acceleration scaling into edit mode.
		/// </summary>
		private void eh_plAcceleration_MouseDown(object sender, MouseEventArgs e)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(e.Button == MouseButtons.Left)
            {
                bool bNothingSelected = true;
                if(item == CAMEditor.s_pointerToolBoxItem) // Selector
                {
                    _dtTimeClick = DateTime.Now;
                    ICAMObject co = _editor.GetCAMObject(false);
                    object found = ObjectWithAcceleration(new Point(e.X,e.Y), co);
                    _editor.Selection = found;
                    bNothingSelected = false;

					ICAMPoint sPoint = found as ICAMPoint;
					if(sPoint != null)
					{
                        ICAMPoint2 p2 = found as ICAMPoint2;
						if(p2 == null || p2.IsAEditable)
						{
							if((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
							{
								_iMouseDragState = 1;
								CAMPoint.X = (float) sPoint.X;
								CAMPoint.Y = (float) sPoint.A;
								ClickedPoint = RealToVirtualAcceleration(e.X, e.Y);
								_fdiff = ClickedPoint.Y - CAMPoint.Y;
								// MouseUp returns the acceleration scaling to display mode.
								_scalingAcceleration.SetEditMode();
								Cursor = Cursors.Cross;
								return;
							}
						}
						if((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
						{
							_iMouseDragState = 2;
							CAMPoint.X = (float) sPoint.X;
							CAMPoint.Y = (float) sPoint.A;
							ClickedPoint = RealToVirtualAcceleration(e.X, e.Y);
							_fdiff = ClickedPoint.X - CAMPoint.X;
							Cursor = Cursors.Cross;

						}			
					}
				}
				if(bNothingSelected)
				{
					_editor.Selection = null;
				}
			}
		}

		private PointF RealToVirtualAcceleration(int PointX, int PointY)
		{
			Point p = new Point(PointX,PointY);
			IAxisSystemInterface axis = _plAcceleration.GetGraph(0).GetAxisSystem();
			return axis.RealToVirtual(p, _plAcceleration);
		}

		#endregion

        #region MouseClick
        /// <summary>
        /// Point tool on the acceleration plot: inserts a point at the clicked master value and
        /// acceleration, taking Y, V and J from the segment there.
        /// </summary>
        private void eh_plAcceleration_MouseClick(object sender, MouseEventArgs e)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(e.Button == MouseButtons.Left && item == CAMEditor.s_pointToolBoxItem) // Point
			{
				_editor.Selection = null;

				Point p = new Point(e.X,e.Y);
				IAxisSystemInterface axis = _plAcceleration.GetGraph(0).GetAxisSystem();
				PointF virt = axis.RealToVirtual(p, _plAcceleration);
				ICAMObject co = _editor.GetCAMObject(true);
				if(co != null && co.Dimension.dMasterStart <= virt.X
					&& co.Dimension.dMasterEnd >= virt.X)
				{
					_editor.SaveCAMForUndo(co);
					ICAMSegment s = co.GetSegmentWithPoint(virt.X);
                    // Clicked value goes into the acceleration slot; master bounds only were
                    // checked.
                    co.InsertPoint((double)virt.X, s.GetY(virt.X), s.GetV(virt.X), (double)virt.Y, s.GetJ(virt.X));
					_editor.ResetToolBox();
				}
				UpdateObject();
			}
		}
		#endregion

        #region MouseMove
        /// <summary>
        /// Same cursor and drag logic as the position plot's MouseMove, using the acceleration hit
        /// test and drag update.
        /// </summary>
        private void eh_plAcceleration_MouseMove(object sender, MouseEventArgs e)
		{
			if(_bUpdatingGraph==false)
			{
				if(_iMouseDragState == 0)
				{
                    IToolBoxItem item = _editor.SelectedToolBoxItem;
                    if(item == CAMEditor.s_pointerToolBoxItem)
					{
						Point p = new Point(e.X,e.Y);
						ICAMObject co = _editor.GetCAMObject(false);
						object found = ObjectWithAcceleration(p, co);
						if(found != null)
						{
							Cursor = _cursorFinger;
						}
						else if(Cursor != Cursors.Default)
						{
							Cursor = Cursors.Default;
						}
					}
					else if(item == CAMEditor.s_pointToolBoxItem) // Point
					{
						Point p = new Point(e.X,e.Y);
						IAxisSystemInterface axis = _plAcceleration.GetGraph(0).GetAxisSystem();
						PointF virt = axis.RealToVirtual(p, _plAcceleration);
						ICAMObject co = _editor.GetCAMObject(false);
						if(co != null && co.Dimension.dMasterStart <= virt.X
							&& co.Dimension.dMasterEnd >= virt.X)
						{
							Cursor = Cursors.Cross;
						}
						else
						{
							Cursor = Cursors.Default;
						}
					}
				}
				else if(_iMouseDragState > 0)
				{
					_bUpdatingGraph = true;
					UpdateGraphWithActualAcceleration(CAMPoint, e.X, e.Y);
				}
				_bUpdatingGraph = false;
			}
		}

		/// <summary>
		/// Acceleration version of the drag update: states 1 and 3 change A, states 2 and 4 the
		/// master value, with one undo snapshot per drag and clamping to plus or minus 1E10.
		/// </summary>
		private void UpdateGraphWithActualAcceleration(PointF VirCAMPoint, int pointX, int pointY)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(this._editor.Selection != null
                && this._editor.Selection is ICAMPoint
                && item == CAMEditor.s_pointerToolBoxItem)
			{
				Point p = new Point(pointX,pointY);
				IAxisSystemInterface axis = _plAcceleration.GetGraph(0).GetAxisSystem();
				PointF virtualPoint = axis.RealToVirtual(p, _plAcceleration);
				ICAMPoint newPoint = (ICAMPoint) ((System.ICloneable) this._editor.Selection).Clone();
				ICAMObject c = _editor.GetCAMObject(true);

				if(newPoint != null && c != null)
				{
					if(_iMouseDragState == 1 || _iMouseDragState == 2)
					{
						_editor.SaveCAMForUndo(c);
						if(_iMouseDragState == 1)
						{
							_iMouseDragState = 3;
						}
						else if(_iMouseDragState == 2)
						{
							_iMouseDragState = 4;
						}
					}
					if(_iMouseDragState == 1 || _iMouseDragState == 3)
					{
                        newPoint.X = VirCAMPoint.X;
                        newPoint.A = Math.Min(1E10, Math.Max(-1E10, virtualPoint.Y - _fdiff));
					}
					else if(_iMouseDragState == 2 || _iMouseDragState == 4)
					{
                        newPoint.X = Math.Min(1E10, Math.Max(-1E10, virtualPoint.X - _fdiff));
                        newPoint.A = VirCAMPoint.Y;
					}
					int iIndex = c.GetIndexOfPoint((ICAMPoint)this._editor.Selection);
					// Feeds the new acceleration to the scaling so the axis can follow the drag in
					// edit mode.
					_scalingAcceleration.UpdateDynamicY(newPoint.A);
					c.ModifyPoint(iIndex, newPoint);
					_editor.Selection = c.GetPoint(iIndex);
				}
				UpdateObject();
			}
		}

		/// <summary>
		/// Acceleration-plot hit test with the same 10-pixel point and 5-pixel segment rules,
		/// comparing against A and GetA.
		/// </summary>
		private object ObjectWithAcceleration(Point p, ICAMObject c)
		{
			IAxisSystemInterface axis = _plAcceleration.GetGraph(0).GetAxisSystem();
			PointF virt = axis.RealToVirtual(p, _plAcceleration);
            var closestPointToMouse = c.GetClosestPoint(virt.X) as ICAMPoint2;
			ICAMSegment seg = c.GetSegmentWithPoint(virt.X);
			Object obj = null;
            IAxisSystemInterface2 axis2 = axis as IAxisSystemInterface2;
            if (axis2 != null)
            {
                if (closestPointToMouse != null)
                {
                    PointF fCAM = new PointF((float)closestPointToMouse.X, (float)closestPointToMouse.A);
                    PointF realCAMPt = axis2.VirtualToReal(fCAM, _plAcceleration);
                    if (Math.Pow(realCAMPt.X - p.X, 2) + Math.Pow(realCAMPt.Y - p.Y, 2) < 100)
                    {
                        obj = closestPointToMouse;
                    }
                }

                if (obj == null && seg != null)
                {
                    float fSeg = (float)seg.GetA(virt.X);
                    PointF fSegPt = new PointF(virt.X, fSeg);
                    if (Math.Abs(axis2.VirtualToReal(fSegPt, _plAcceleration).Y - p.Y) < 5)
                    {
                        obj = seg;
                    }
                    
                }
            }
			return obj;
		}
		#endregion

        #region MouseUp
        /// <summary>
        /// Ends an acceleration drag, leaves edit mode and redraws with the profile's own extremes.
        /// </summary>
        private void eh_plAcceleration_MouseUp(object sender, MouseEventArgs e)
		{
			TimeSpan ts = DateTime.Now - _dtTimeClick;
			if(e.Button == MouseButtons.Left &&
				ts.TotalMilliseconds > 300 &&
				_iMouseDragState != 0)
			{
				UpdateGraphWithActualAcceleration(CAMPoint, e.X, e.Y);
			}
			_scalingAcceleration.SetDisplayMode();
			_iMouseDragState = 0;
			UpdateObject();
		}
		#endregion
		
		#endregion Acceleration events

		#region Jerk events

		#region MouseDown
		/// <summary>
		/// Same selection and drag arming as the position plot, using jerk J and IsJEditable; a
		/// plain drag puts the jerk scaling into edit mode.
		/// </summary>
		private void eh_plJerk_MouseDown(object sender, MouseEventArgs e)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(e.Button == MouseButtons.Left)
            {
                bool bNothingSelected = true;
                if(item == CAMEditor.s_pointerToolBoxItem) // Selector
                {
                    // The press time is recorded before the hit test, as in the other plots.
                    _dtTimeClick = DateTime.Now;
                    Point p = new Point(e.X, e.Y);
                    PointF virt = _plJerk.GetGraph(0).GetAxisSystem().RealToVirtual(p, _plJerk);
                    ICAMObject co = _editor.GetCAMObject(false);
                    object found = ObjectWithJerk(new Point(e.X,e.Y), co);
                    _editor.Selection = found;
                    bNothingSelected = false;

					ICAMPoint sPoint = found as ICAMPoint;
					if(sPoint != null)
					{
                        ICAMPoint2 p2 = found as ICAMPoint2;
						if(p2 == null || p2.IsJEditable)
						{
							if((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
							{
								_iMouseDragState = 1;
								CAMPoint.X = (float) sPoint.X;
								CAMPoint.Y = (float) sPoint.J;
								ClickedPoint = RealToVirtualJerk(e.X, e.Y);
								_fdiff = ClickedPoint.Y - CAMPoint.Y;
								_scalingJerk.SetEditMode();
								Cursor = Cursors.Cross;
								return;
							}
						}
						if((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
						{
							_iMouseDragState = 2;
							CAMPoint.X = (float) sPoint.X;
							CAMPoint.Y = (float) sPoint.J;
							ClickedPoint = RealToVirtualJerk(e.X, e.Y);
							_fdiff = ClickedPoint.X - CAMPoint.X;
							Cursor = Cursors.Cross;

						}			
					}
				}
				if(bNothingSelected)
				{
					_editor.Selection = null;
				}
			}
		}

		private PointF RealToVirtualJerk(int PointX, int PointY)
		{
			Point p = new Point(PointX,PointY);
			IAxisSystemInterface axis = _plJerk.GetGraph(0).GetAxisSystem();
			return axis.RealToVirtual(p, _plJerk);
		}
		#endregion

        #region MouseClick
        /// <summary>
        /// Point tool on the jerk plot: inserts a point at the clicked master value and jerk,
        /// taking Y, V and A from the segment there.
        /// </summary>
        private void eh_plJerk_MouseClick(object sender, MouseEventArgs e)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(e.Button == MouseButtons.Left && item == CAMEditor.s_pointToolBoxItem) // Point
			{
				_editor.Selection = null;

				Point p = new Point(e.X,e.Y);
				IAxisSystemInterface axis = _plJerk.GetGraph(0).GetAxisSystem();
				PointF virt = axis.RealToVirtual(p, _plJerk);
				ICAMObject co = _editor.GetCAMObject(true);
				if(co != null && co.Dimension.dMasterStart <= virt.X
					&& co.Dimension.dMasterEnd >= virt.X)
				{
					_editor.SaveCAMForUndo(co);
					ICAMSegment s = co.GetSegmentWithPoint(virt.X);
                    // Clicked value goes into the jerk slot; only master bounds were checked.
                    co.InsertPoint((double)virt.X, s.GetY(virt.X), s.GetV(virt.X), s.GetA(virt.X), (double)virt.Y);
					_editor.ResetToolBox();
				}
				UpdateObject();
			}
		}
		#endregion

        #region MouseMove
        /// <summary>
        /// Same cursor and drag logic as the position plot's MouseMove, using the jerk hit test and
        /// drag update.
        /// </summary>
        private void eh_plJerk_MouseMove(object sender, MouseEventArgs e)
		{
			if(_bUpdatingGraph==false)
			{
				if(_iMouseDragState == 0)
				{
                    IToolBoxItem item = _editor.SelectedToolBoxItem;
                    if(item == CAMEditor.s_pointerToolBoxItem)
					{
						Point p = new Point(e.X,e.Y);
						ICAMObject co = _editor.GetCAMObject(false);
						object found = ObjectWithJerk(p, co);
						if(found != null)
						{
							Cursor = _cursorFinger;
						}
						else if(Cursor != Cursors.Default)
						{
							Cursor = Cursors.Default;
						}
					}
					else if(item == CAMEditor.s_pointToolBoxItem) // Point
					{
						Point p = new Point(e.X,e.Y);
						IAxisSystemInterface axis = _plJerk.GetGraph(0).GetAxisSystem();
						PointF virt = axis.RealToVirtual(p, _plJerk);
						ICAMObject co = _editor.GetCAMObject(false);
						if(co != null && co.Dimension.dMasterStart <= virt.X
							&& co.Dimension.dMasterEnd >= virt.X)
						{
							Cursor = Cursors.Cross;
						}
						else
						{
							Cursor = Cursors.Default;
						}
					}
				}
				// The state-0 branch above leaves the state unchanged, so this runs only while a
				// drag is active, as the else-if does in the other plots.
				if(_iMouseDragState != 0)
				{
					_bUpdatingGraph = true;
					UpdateGraphWithActualJerk(CAMPoint, e.X, e.Y);
				}
				_bUpdatingGraph = false;
			}
		}

		/// <summary>
		/// Jerk version of the drag update: states 1 and 3 change J, states 2 and 4 the master
		/// value, with the same undo and clamping rules.
		/// </summary>
		private void UpdateGraphWithActualJerk(PointF VirCAMPoint, int pointX, int pointY)
		{
            IToolBoxItem item = _editor.SelectedToolBoxItem;
            if(this._editor.Selection != null
                && this._editor.Selection is ICAMPoint
                && item == CAMEditor.s_pointerToolBoxItem)
			{
				// Mouse position in CAM units, through the jerk plot's axis.
				PointF virt = RealToVirtualJerk(pointX, pointY);

				ICAMPoint newPoint = (ICAMPoint) ((System.ICloneable) this._editor.Selection).Clone();
				ICAMObject c = _editor.GetCAMObject(true);

				if(newPoint != null && c != null)
				{
					if(_iMouseDragState == 1 || _iMouseDragState == 2)
					{
						_editor.SaveCAMForUndo(c);
						if(_iMouseDragState == 1)
						{
							_iMouseDragState = 3;
						}
						else if(_iMouseDragState == 2)
						{
							_iMouseDragState = 4;
						}
					}
					if(_iMouseDragState == 1 || _iMouseDragState == 3)
					{
                        newPoint.X = VirCAMPoint.X;
                        newPoint.J = Math.Min(1E10, Math.Max(-1E10, virt.Y - _fdiff));
					}
					else if(_iMouseDragState == 2 || _iMouseDragState == 4)
					{
                        newPoint.X = Math.Min(1E10, Math.Max(-1E10, virt.X - _fdiff));
                        newPoint.J = VirCAMPoint.Y;
					}
					int iIndex = c.GetIndexOfPoint((ICAMPoint)this._editor.Selection);
					_scalingJerk.UpdateDynamicY(newPoint.J);
					c.ModifyPoint(iIndex, newPoint);
					_editor.Selection = c.GetPoint(iIndex);
				}
				UpdateObject();
			}
		}

		/// <summary>
		/// Jerk-plot hit test with the same 10-pixel point and 5-pixel segment rules, comparing
		/// against J and GetJ.
		/// </summary>
		private object ObjectWithJerk(Point p, ICAMObject c)
		{
			PointF virt = RealToVirtualJerk(p.X, p.Y);
            var closestPointToMouse = c.GetClosestPoint(virt.X) as ICAMPoint2;
			ICAMSegment seg = c.GetSegmentWithPoint(virt.X);
			object obj = null;
            IAxisSystemInterface2 axis = _plJerk.GetGraph(0).GetAxisSystem() as IAxisSystemInterface2;
            if (axis != null)
            {
                if (closestPointToMouse != null)
                {
                    PointF fCAM = new PointF((float)closestPointToMouse.X, (float)closestPointToMouse.J);
                    PointF realCAMPt = axis.VirtualToReal(fCAM, _plJerk);
                    if (Math.Pow(realCAMPt.X - p.X, 2) + Math.Pow(realCAMPt.Y - p.Y, 2) < 100)
                    {
                        obj = closestPointToMouse;
                    }
                }

                if (obj == null && seg != null)
                {
                    float fSeg = (float)seg.GetJ(virt.X);
                    PointF fSegPt = new PointF(virt.X, fSeg);
                    if (Math.Abs(axis.VirtualToReal(fSegPt, _plJerk).Y - p.Y) < 5)
                    {
                        obj = seg;
                    }
                    
                }
            }
			return obj;
		}
		#endregion

        #region MouseUp
        /// <summary>
        /// Ends a jerk drag, leaves edit mode and redraws with the profile's own extremes.
        /// </summary>
        private void eh_plJerk_MouseUp(object sender, MouseEventArgs e)
		{
			TimeSpan ts = DateTime.Now - _dtTimeClick;
			if(e.Button == MouseButtons.Left &&
				ts.TotalMilliseconds > 300 &&
				_iMouseDragState != 0)
			{
				UpdateGraphWithActualJerk(CAMPoint, e.X, e.Y);
			}
			_scalingJerk.SetDisplayMode();
			_iMouseDragState = 0;
			UpdateObject();
		}
		#endregion
		
		#endregion Jerk events

		#endregion

		#endregion

		#region GUI

		/// <summary>
		/// The splitters nest: panel1 holds splitContainer1 (position | splitContainer2 (velocity |
		/// splitContainer3 (acceleration | splitContainer4 (jerk | empty)))). Each SplitterDistance
		/// is therefore one plot's height.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.PictureBox _pbPosition;
		private System.Windows.Forms.PictureBox _pbVelocity;
		private System.Windows.Forms.PictureBox _pbAcceleration;
		private System.Windows.Forms.PictureBox _pbJerk;
		private System.Windows.Forms.Label _lVelocityInfinite;
		private System.Windows.Forms.Label _lAccelerationInfinite;
		private System.Windows.Forms.Label _lJerkInfinite;
		private System.Windows.Forms.SplitContainer splitContainer4;
		/// <summary>
		/// Panel that is resized in DoLayout to the full stack height.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
        private IContainer components;

        public const int SPACEFORLABEL = 10;

        /// <summary>
        /// Builds the nested splitter stack. Each container fixes Panel1, so resizing keeps the
        /// plot height and gives the change to the rest of the stack. Sizes and positions come from
        /// the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CAMGraphWindow));
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this._lJerkInfinite = new System.Windows.Forms.Label();
            this._pbJerk = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._pbPosition = new System.Windows.Forms.PictureBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._lVelocityInfinite = new System.Windows.Forms.Label();
            this._pbVelocity = new System.Windows.Forms.PictureBox();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this._lAccelerationInfinite = new System.Windows.Forms.Label();
            this._pbAcceleration = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbJerk)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbVelocity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbAcceleration)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer4
            // 
            this.splitContainer4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer4, "splitContainer4");
            this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this._lJerkInfinite);
            this.splitContainer4.Panel1.Controls.Add(this._pbJerk);
            resources.ApplyResources(this.splitContainer4.Panel2, "splitContainer4.Panel2");
            this.splitContainer4.TabStop = false;
            // 
            // _lJerkInfinite
            // 
            resources.ApplyResources(this._lJerkInfinite, "_lJerkInfinite");
            this._lJerkInfinite.ForeColor = System.Drawing.Color.Red;
            this._lJerkInfinite.Name = "_lJerkInfinite";
            // 
            // _pbJerk
            // 
            resources.ApplyResources(this._pbJerk, "_pbJerk");
            this._pbJerk.Name = "_pbJerk";
            this._pbJerk.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._pbPosition);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.TabStop = false;
            // 
            // _pbPosition
            // 
            resources.ApplyResources(this._pbPosition, "_pbPosition");
            this._pbPosition.Name = "_pbPosition";
            this._pbPosition.TabStop = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this._lVelocityInfinite);
            this.splitContainer2.Panel1.Controls.Add(this._pbVelocity);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.TabStop = false;
            // 
            // _lVelocityInfinite
            // 
            resources.ApplyResources(this._lVelocityInfinite, "_lVelocityInfinite");
            this._lVelocityInfinite.ForeColor = System.Drawing.Color.Red;
            this._lVelocityInfinite.Name = "_lVelocityInfinite";
            // 
            // _pbVelocity
            // 
            resources.ApplyResources(this._pbVelocity, "_pbVelocity");
            this._pbVelocity.Name = "_pbVelocity";
            this._pbVelocity.TabStop = false;
            // 
            // splitContainer3
            // 
            this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this._lAccelerationInfinite);
            this.splitContainer3.Panel1.Controls.Add(this._pbAcceleration);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer3.TabStop = false;
            // 
            // _lAccelerationInfinite
            // 
            resources.ApplyResources(this._lAccelerationInfinite, "_lAccelerationInfinite");
            this._lAccelerationInfinite.ForeColor = System.Drawing.Color.Red;
            this._lAccelerationInfinite.Name = "_lAccelerationInfinite";
            // 
            // _pbAcceleration
            // 
            resources.ApplyResources(this._pbAcceleration, "_pbAcceleration");
            this._pbAcceleration.Name = "_pbAcceleration";
            this._pbAcceleration.TabStop = false;
            // 
            // CAMGraphWindow
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(0, 200);
            this.Name = "CAMGraphWindow";
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbJerk)).EndInit();
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbPosition)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbVelocity)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbAcceleration)).EndInit();
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Copies the four splitter distances into OptionsHelper, the values DoLayout reads back.
		/// </summary>
		public void SaveOptions()
		{
			OptionsHelper.PositionHeight  = this.splitContainer1.SplitterDistance;
			OptionsHelper.VelocityHeight = this.splitContainer2.SplitterDistance;
			OptionsHelper.AccelerationHeight = this.splitContainer3.SplitterDistance;
			OptionsHelper.JerkHeight     = this.splitContainer4.SplitterDistance;
		}

		/// <summary>
		/// Re-applies the stored plot heights and panel size through DoLayout.
		/// </summary>
		internal void SetFinalHeight(int iHeight)
		{
			DoLayout();
		}

		/// <summary>
		/// The PlotLib instances are disposed explicitly alongside the designer components.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The plots are children of the picture boxes, so they are also disposed here,
				// with the rest of the managed resources.
				_plPosition.Dispose();
                _plVelocity.Dispose();
                _plAcceleration.Dispose();
                _plJerk.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#endregion
	}
}
