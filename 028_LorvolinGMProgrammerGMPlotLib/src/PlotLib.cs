using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMPlotLib
{
	/// <summary>
	/// Summary description for PlotLib.
	/// </summary>
	public class PlotLib : System.Windows.Forms.UserControl
	{
		//****** CONSTANT FIELDS ******

		public const int PLFF_CLOSE = 0;
		public const int PLFF_OPEN = 1;
		public const int PLFF_XAUTO = 2;
		public const int PLFF_YAUTO = 4;
		public const int PLFF_XOFFSET = 8;
		public const int PLFF_YOFFSET = 16;
		public const int PLPA_DONTPAINT = 0;
		public const int PLPA_PAINTNORMAL = 1;
		public const int PLPA_PAINTFILL = 2;
		public const int PLPA_HIDEX = 4;
		public const int PLPA_HIDEY = 8;
		public const int DSXA_BOTTOM = 0;
		public const int DSXA_ZERO = 1;
		public const int PLLA_MINIMUM = 0;
		public const int PLLA_MAXIMUM = 1;
		public const int PLLA_ZERO = 2;
		public const int PLLA_ROUNDED = 4;
		public const int PLLA_ALWAYSOVER = 8;
		public const int PLLA_ALWAYSLEFT = 16;
		public const int PLLA_ALWAYSUNDER = 32;
		public const int PLLA_ALWAYSRIGHT = 64;
		public const int PLLS_DONTWRITE = 0;
		public const int PLLS_WRITEOVER = 1;
		public const int PLLS_WRITEUNDER = 2;
		public const int PLLS_WRITELEFT = 4;
		public const int PLLS_WRITERIGHT = 8;
		public const int PLLS_AXISALIGNED = 16;

		#region Additional draw lines
		private ArrayList _additionalLines;
		#endregion

		// Aggregations:
		/// <summary>
		/// Component declaration
		/// </summary>
		protected ArrayList aAxisSystem;
		protected ArrayList gGraph;
		/// <summary>
		/// Cursors are painted after all graphs in OnPaint.
		/// </summary>
		List<PlotLibCursor> plclCurserList = new List<PlotLibCursor>();

		// Attributes:
		private Rectangle rSelection;
		private Pen pSelectionPen = new Pen(Color.Black, 1);
		private bool bDontPaint;
		// Visibility of the controls via program (not by serialization)
		private bool bVisibleEx = true;
		/// <summary>
		/// When true, OnPaint copies the first axis's X range onto every other axis.
		/// </summary>
		private bool bBindAllXAxis = true;
		private Point pOrigin;
		private Point pSize;
		private Color cBackColorOnSelection;
		private string stAppearanceName = "Standard";
		private Brush brushOnSelection;
		private Brush brushBack;
		private bool bShowXAxis = true;
		private bool bSelected;
		// Speedup graph drawing
		private Rectangle rectPaintingArea;

		/// <summary>
		/// This constructor shouldn't be used under normal circumstances.
		/// Use one of the others with more arguments.
		/// </summary>
		public PlotLib()
		{
			// This constructor is only to check out, if the designer doesn't
			// receive an exception when editing this class. We will just set
			// all necessary variables to a value that won't possibly cause an
			// exception.
			this.Init();
			this.pOrigin = new Point(0,0);
			this.pSize = new Point(0,0);
			this.Height = 0;
			this.Width = 0;
			this.Left = 0;
			this.Top = 0;
		}

		/// <summary>
		/// The normal way to create an instance of this class. We need to submit
		/// the upper left corner followed by the width and the height.
		/// </summary>
		/// <param name="pOrigin">
		/// The origin of the control
		/// </param>
		/// <param name="pSize">
		/// The size of the control
		/// </param>
		public PlotLib(Point pOrigin, Point pSize)
		{
			this.Init();
			this.pOrigin = pOrigin;
			this.pSize = pSize;
			this.Height = pSize.Y;
			this.Width = pSize.X;
			this.Left = pOrigin.X;
			this.Top = pOrigin.Y;
			this.BackColor = Color.White;
		}

		/// <summary>
		/// Initialize the control from a hashtable. Only to be used for the
		/// restoration of a previous configuration in the designer.
		/// </summary>
		public PlotLib(Hashtable hash, int nIDPlotLib)
		{
			int i, j, k;
			this.Init();

			// The optional keys fall back to defaults, so tables from layouts without them still
			// load. Corner, size and the counts are required and throw if absent.
			if(hash.Contains("DrawingSpace BackColor " + nIDPlotLib))
				this.BackColor = Color.FromArgb((int)hash["DrawingSpace BackColor " + nIDPlotLib]);
			else
				this.BackColor = Color.White;

			this.BackColorOnSelection = (hash.Contains("DrawingSpace BackColorOnSelection " + nIDPlotLib) ? Color.FromArgb((int)hash["DrawingSpace BackColorOnSelection " + nIDPlotLib]) : Color.White );
			this.VisibleEx			  = (hash.Contains("DrawingSpace Visibility " + nIDPlotLib) ? (bool)hash["DrawingSpace Visibility " + nIDPlotLib] : true);
				
			this.pOrigin.X			= (int)hash["DrawingSpace Corner Left " + nIDPlotLib];
			this.pOrigin.Y			= (int)hash["DrawingSpace Corner Top " + nIDPlotLib];
			this.pSize.X			= (int)hash["DrawingSpace Size Width " + nIDPlotLib];
			this.pSize.Y			= (int)hash["DrawingSpace Size Height " + nIDPlotLib];
			this.Height				= pSize.Y;
			this.Width				= pSize.X;
			this.Left				= this.pOrigin.X;
			this.Top				= this.pOrigin.Y;

			if(hash.Contains("DrawingSpace Name " + nIDPlotLib))
				this.AppearanceName		= (string)hash["DrawingSpace Name " + nIDPlotLib];
			if(hash.Contains("DrawingSpace ShowXAxis " + nIDPlotLib))
				this.bShowXAxis         = (bool)hash["DrawingSpace ShowXAxis " + nIDPlotLib];
            if (hash.Contains("DrawingSpace BindAllXAxis " + nIDPlotLib))
                this.BindAllXAxis = (bool)hash["DrawingSpace BindAllXAxis " + nIDPlotLib];
			k					= (int)hash["DrawingSpace NumberOfAxis " + nIDPlotLib];

			for(i=0;i<k;i++)
			{
				this.AddAxis().EditProperties(new AxisSystemConfigClass(hash, nIDPlotLib, i));
			}

			j = (int)hash["DrawingSpace NumberOfGraph " + nIDPlotLib];
			for(i=0;i<j;i++)
			{
				// A graph whose axis was not found was saved with index 0, so it attaches to the
				// first axis. Loading needs at least one axis.
				int nAxis = (int)hash["DrawingSpace Graph AxisID " + nIDPlotLib + " " + i];
				if(nAxis < 0)
					nAxis = 0;
				this.AddGraph((IAxisSystemInterface)this.aAxisSystem[nAxis], new GraphTypeConfigClass(hash, nIDPlotLib, i));
			}
		}

		/// <summary>
		/// Color of the drawing space, when it has the focus
		/// </summary>
		/// <returns>
		/// A Color object
		/// </returns>
		public Color BackColorOnSelection
		{
			get
			{
				return this.cBackColorOnSelection;
			}
			set
			{
				if(this.cBackColorOnSelection != value)
				{
					this.cBackColorOnSelection = value;
					this.brushOnSelection = new SolidBrush(this.cBackColorOnSelection);
				}
			}
		}

		/// <summary>
		/// Standard backcolor property
		/// </summary>
		/// <returns>
		/// A Color object
		/// </returns>
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				this.brushBack = new SolidBrush(this.BackColor);
			}
		}

		/// <summary>
		/// If several axis systems are used, this property defines if the x values are to be shared.
		/// </summary>
		/// <returns>
		/// Indicates if you bind all x axis
		/// </returns>
		public bool BindAllXAxis
		{
			get
			{
				return this.bBindAllXAxis;
			}
			set
			{
				this.bBindAllXAxis = value;
			}
		}

		/// <summary>
		/// Should the X axis be shown?
		/// </summary>
		/// <returns>
		/// Indicates if X axis is shown
		/// </returns>
		public bool ShowXAxis
		{
			get
			{
				return this.bShowXAxis;
			}
			set
			{
				this.bShowXAxis = value;
			}
		}

		/// <summary>
		/// Appearance of the drawing space
		/// </summary>
		/// <returns>
		/// Control's title appearance
		/// </returns>
		public string AppearanceName
		{
			get
			{
				return this.stAppearanceName;
			}
			set
			{
				this.stAppearanceName = value;
			}
		}

		/// <summary>
		/// Indicates the rectangle which is to be drawed as a selection indication
		/// </summary>
		public Rectangle SelectionRect
		{
			set 
			{
				this.rSelection = value;
			}
		}

		/// <summary>
		/// If you set this false, the control is hidden via property,
		/// even for the paint method.
		/// </summary>
		public bool VisibleEx
		{
			get
			{
				return this.bVisibleEx;
			}
			set
			{
				this.bVisibleEx = value;
			}
		}

		// Attribute PaintingAreaOrigin
		/// <summary>
		/// The origin of the drawing space, where the axis are drawn
		/// </summary>
		public Point PaintingAreaOrigin
		{
			get
			{
				return this.pOrigin;
			}
			set
			{
				// Only the stored origin changes; the control is not moved or invalidated.
				if(this.pOrigin.X != value.X || this.pOrigin.Y != value.Y)
				{
					this.pOrigin.X = value.X;
					this.pOrigin.Y = value.Y;
				}
			}
		}

		// Attribute PaintingAreaSize
		/// <summary>
		/// The size of the drawing space, where the axis are drawn
		/// </summary>
		public Point PaintingAreaSize
		{
			get
			{
				return this.pSize;
			}
			set
			{
				if(this.pSize.X != value.X || this.pSize.Y != value.Y)
				{
					this.pSize.X = value.X;
					this.pSize.Y = value.Y;
				}
			}
		}

		public Rectangle PaintingArea
		{
			get 
			{
				this.rectPaintingArea.X		= pOrigin.X;
				this.rectPaintingArea.Y		= pOrigin.Y;
				this.rectPaintingArea.Width	= pSize.X;
				this.rectPaintingArea.Height= pSize.Y;

				return this.rectPaintingArea;
			}
		}

		/// <summary>
		/// Describes wether a PlotLib object is selected on a mouse event
		/// </summary>
		/// <returns>
		/// A boolean to indicate the state of the drawing space
		/// </returns>
		public bool Selected
		{
			get
			{
				return this.bSelected;
			}
			set
			{
				this.bSelected = value;
				this.Invalidate();
			}
		}

		#region Additional draw lines
		/// <summary>
		/// Stores additional lines to be drawn over the plot.
		/// </summary>
		/// <value>The additional lines.</value>
		public ArrayList AdditionalLines
		{
			get { return this._additionalLines; }
			set
			{
				this._additionalLines = value;
			}
		}
		#endregion
		/// <summary>
		/// Stores cursor at top level of plotlib class.
		/// Coloring is here not implemented.
		/// </summary>
		/// <value>The cursors.</value>
		public List<PlotLibCursor> CursorList
		{
			get { return this.plclCurserList; }
			set
			{
				this.plclCurserList = value;
			}
		}
		public PlotLibCursor SelectedCursor
		{
			get
			{
				foreach (PlotLibCursor plclTemp in this.plclCurserList)
				{
					if (plclTemp.Selected == true)
						return plclTemp;
				}
				return null;
			}
		}
		#region Position and virtual transformation
		/// <summary>
		/// Converts a value pair of the first axis system to screen coordinates.
		/// </summary>
		/// <param name="oX"></param>
		/// <param name="oY"></param>
		/// <returns></returns>
		public PointF VirtualToReal(object oX, object oY)
		{
			// Only the first axis system is used. This throws if no axis exists, before the null
			// check.
			AxisSystem asTmp = this.aAxisSystem[0] as AxisSystem;

			if (asTmp == null) { return new PointF(0, 0); }

			PointF pTmp = new PointF(asTmp.TcXXConverter.ConvertToNumber(oX), asTmp.M_tcYYConverter.ConvertToNumber(oY));

			return asTmp.VirtualToReal(pTmp, this);
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Basic initializising
		/// </summary>
		public void Init()
		{
			// Set double-buffering
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			// Default color on selection
			this.BackColorOnSelection = Color.Beige;
			// Default dash style for selection rectangle
			this.pSelectionPen.DashStyle = DashStyle.Dot;
			// Initialize array list of axes
			this.aAxisSystem = new ArrayList();
			this.gGraph = new ArrayList();
		}
		#endregion
		#region IO
		/// <summary>
		/// Write all data into a hashtable to save them lateron
		/// </summary>
		/// <returns>
		/// A boolean indicating the success of this operation
		/// </returns>
		public bool WriteToHashtable(Hashtable hash, int nIDPlotLib)
		{
			bool bReturn = true;
			// Origin
			hash.Add("DrawingSpace BackColor " + nIDPlotLib, this.BackColor.ToArgb());
			hash.Add("DrawingSpace BackColorOnSelection " + nIDPlotLib, this.cBackColorOnSelection.ToArgb());
			hash.Add("DrawingSpace Visibility " + nIDPlotLib, this.VisibleEx);
			hash.Add("DrawingSpace Corner Left " + nIDPlotLib, this.pOrigin.X);
			hash.Add("DrawingSpace Corner Top " + nIDPlotLib, this.pOrigin.Y);
			hash.Add("DrawingSpace Size Width " + nIDPlotLib, this.pSize.X);
			hash.Add("DrawingSpace Size Height " + nIDPlotLib, this.pSize.Y);
			hash.Add("DrawingSpace BindAllXAxis " + nIDPlotLib, this.BindAllXAxis);
			// Appearance name
			hash.Add("DrawingSpace Name " + nIDPlotLib, this.AppearanceName);
			hash.Add("DrawingSpace ShowXAxis " + nIDPlotLib, this.bShowXAxis);
			// Axis Systems
			hash.Add("DrawingSpace NumberOfAxis " + nIDPlotLib, this.aAxisSystem.Count);
			for(int i=0; i<this.aAxisSystem.Count; i++)
				bReturn = bReturn && ((AxisSystem)(this.aAxisSystem[i])).PAxisConfig.WriteToHashtable(hash, nIDPlotLib, i);
			// Graphs
			hash.Add("DrawingSpace NumberOfGraph " + nIDPlotLib, this.gGraph.Count);
			for(int i=0; i<this.gGraph.Count; i++)
			{
				// A graph whose axis was removed from the list maps to axis 0 when saved.
				int nAxis = this.aAxisSystem.IndexOf(((Graph)this.gGraph[i]).GetAxis());
				if(nAxis < 0)
					nAxis = 0;
				hash.Add("DrawingSpace Graph AxisID " + nIDPlotLib + " " + i, nAxis);
				bReturn = bReturn && ((Graph)this.gGraph[i]).GetConfig().WriteToHashtable(hash, nIDPlotLib, i);
			}
			return bReturn;
		}
		#endregion
		#region Graph adding, removing
		/**
		 * <summary>
		 * Adds a graph to the ArrayList. Creates this object dynamically based on the graph type
		 * of the configuration. Returns a reference to the Graph object if the object could be successfully created,
		 * a null-reference if a problem occured.
		 * </summary>
		 * <param name="pAxis">
		 * The axis on which to draw the graph.
		 * </param>
		 * <param name="pConfig">
		 * The initial graph configuration.
		 * </param>
		 * <returns>
		 * A reference to the new Graph object, a null-reference in case of failure.
		 * </returns>
		 * */
		public IGraphInterface AddGraph(IAxisSystemInterface pAxis, GraphTypeConfigClass pConfig)
		{
			Graph graphTemp;

			// Types 1-8 get a LineGraph. Any other value gets a base Graph, which draws nothing.
			switch(pConfig.NType)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
					graphTemp = new LineGraph((AxisSystem)pAxis, pConfig);
					break;
				default:
					graphTemp = new Graph((AxisSystem)pAxis, pConfig);
					break;
			}

			if(graphTemp != null)
				this.gGraph.Add(graphTemp);

			return graphTemp;
		}

		/// <summary>
		/// Removes a graph from the drawing area
		/// </summary>
		/// <param name="n">
		/// The index to delete at
		/// </param>
		/// <returns>
		/// A boolean to indicate the success of the operation
		/// </returns>
		public bool RemoveGraph(int n)
		{
			try
			{
				this.gGraph.RemoveAt(n);
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Removes the first occurance of a certain graph
		/// </summary>
		/// <param name="stName">
		/// The name of the graph to be removed
		/// </param>
		/// <returns>
		/// A boolean to indicate the success of the operation
		/// </returns>
		public bool RemoveGraph(string stName)
		{
			try
			{
				foreach(Graph gTemp in this.gGraph)
				{
					if(gTemp.GetProperties().StTypeName == stName)
					{
						this.gGraph.Remove(gTemp);
						return true;
					}
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		public bool RemoveAxis(int nIndex)
		{
			bool bReturn = false;

			// Negative indices throw here instead of returning false.
			if(nIndex < this.aAxisSystem.Count)
			{
				this.aAxisSystem.RemoveAt(nIndex);
				bReturn = true;
			}
			return bReturn;
		}

		/// <summary>
		/// Unbind all Graphs from the drawing area
		/// </summary>
		public void ClearGraphList()
		{
			// Dispose unhooks each line graph from its axis event before the list is cleared.
			foreach(Graph gTemp in this.gGraph)
				gTemp.Dispose();
			this.gGraph.Clear();
		}
		#endregion

		#region AddAxis
		/// <summary>
		/// Adds another axis to this drawing area.
		/// </summary>
		/// <returns>
		/// A reference to a new default-initialized IAxisSystemInterface instance.
		/// </returns>
		public IAxisSystemInterface AddAxis()
		{
			AxisSystem asTemp = new AxisSystem();

			this.aAxisSystem.Add(asTemp);
			return asTemp;
		}

		/// <summary>
		/// Adds another axis to this drawing area.
		/// </summary>
		/// <param name="pConfig">
		/// The configuration object to initially use for the IAxisSystemInterface instance.
		/// </param>
		/// <returns>
		/// A reference to a new IAxisSystemInterface instance initialitzed to the given configuration.
		/// </returns>
		public IAxisSystemInterface AddAxis(AxisSystemConfigClass pConfig)
		{
			AxisSystem asTemp = new AxisSystem(pConfig);
			this.aAxisSystem.Add(asTemp);
			return asTemp;
		}
		#endregion

		#region Interaction with the containing form
		/// <summary>
		/// Moves this drawing space to a new position and updates the internal fields
		/// </summary>
		/// <param name="tempPOrigin">
		/// The new point of origin
		/// </param>
		public void MoveView(Point tempPOrigin, int nTotalLeft, int nTotalTop)
		{
			this.Left					= nTotalLeft;
			this.Top                    = nTotalTop;
			this.pOrigin				= tempPOrigin;
			this.Invalidate();
		}

		/// <summary>
		/// Resizes the drawing space. This method will be called by the containing form,
		/// whenever it is resized.
		/// </summary>
		/// <param name="pViewSize"></param>
		/// <param name="nTotalWidth"></param>
		/// <param name="nTotalHeight"></param>
		/// <param name="bInitial"></param>
		public void ResizeView(Point pViewSize, int nTotalWidth, int nTotalHeight, bool bInitial)
		{
			this.Width					= nTotalWidth;
			this.Height                 = nTotalHeight;
			// The scale factor is taken from the old painting size before it is replaced. A size
			// of 0 on either axis gives an infinite factor.
			PointF factor = new PointF((float)pViewSize.X/(float)this.pSize.X, (float)pViewSize.Y/(float)this.pSize.Y);
			// The painting area is the view minus a 50 pixel margin in width and a 20 pixel margin
			// in height.
			this.pSize.X				= pViewSize.X - 50;
			this.pSize.Y				= pViewSize.Y - 20;

			// Axis fonts are scaled by the square root of the factor only on later resizes. The
			// initial layout keeps configured sizes.
			if(!bInitial)
			{
				for(int i=0; this.aAxisSystem != null && i<this.aAxisSystem.Count; i++)
					((AxisSystem)(this.aAxisSystem.ToArray()[i])).Resize(factor);
				for(int i=0; this.gGraph != null && i<this.gGraph.Count; i++)
					((Graph)(this.gGraph[i])).Resize(factor);
			}

			foreach(AxisSystem asTmp in this.aAxisSystem)
				asTmp.OnViewPortChanged(this);
			this.Invalidate();
		}

		/// <summary>
		/// Delivers new data to the drawing space which are to be plotted
		/// </summary>
		/// <param name="nGraph">
		/// The index to bind the data to
		/// </param>
		/// <param name="pX">
		/// An array containing the X data, a star within (X1..X2..X3..XN)
		/// </param>
		/// <param name="pY">
		/// An array containing the Y data, a star within (Y1..Y2..Y3..YN)
		/// </param>
		/// <returns>
		/// A boolean value to desribe the success of the operation
		/// </returns>
		public bool FillData(int nGraph, object[][] pX, object[][] pY)
		{
			if(nGraph >= this.gGraph.Count)
				return false;

			// A single X array shared by several Y series uses the LineGraph path, which also
			// computes screen points; other shapes go to the base implementation.
			if(pX.Length == 1 && this.gGraph[nGraph] is LineGraph)
				((LineGraph)this.gGraph[nGraph]).FillData(pX[0], pY, this);
			else
				((Graph)this.gGraph[nGraph]).FillData(pX, pY);
			return true;
		}

		/// <summary>
		/// Loads the configuration from the last used hashtable and thereby restores the last
		/// displayment of the graph
		/// </summary>
		public void RestoreConfig()
		{
			for(int i=0; this.aAxisSystem != null && i<this.aAxisSystem.Count; i++)
				((AxisSystem)this.aAxisSystem[i]).RestoreConfig();
			for(int i=0; this.gGraph != null && i<this.gGraph.Count; i++)
				((Graph)this.gGraph[i]).RestoreConfig();
		}
		#endregion
		/// <summary>
		/// Handles selection event of cursor
		/// </summary>
		/// <param name="plcParam"></param>
		public void SelectCursor(PlotLibCursor plcParam)
		{
			foreach (PlotLibCursor plcTmp in this.plclCurserList)
			{
				// Row is selected.
				plcTmp.Selected = (plcTmp == plcParam ? true : false);
			}
		}
		/// <summary>
		/// Enables the user to call OnPaint externally to print the control.
		/// </summary>
		/// <param name="e"></param>
		public void Print(PaintEventArgs e)
		{
			this.OnPaint(e);
		}

		/// <summary>
		/// Gets the Graph array count
		/// </summary>
		/// <returns>ArrayList.Count</returns>
		public int GetGraphCount ()
		{
			return this.gGraph.Count;
		}

		/// <summary>
		/// Gets the ArrayList of graphs
		/// </summary>
		/// <returns>IGraphInterface[]</returns>
		public IGraphInterface[] GetGraph ()
		{
			if(this.gGraph != null)
				return (IGraphInterface[])this.gGraph.ToArray(typeof(Graph));
			else
				return null;
		}

		/// <summary>
		/// Gets the definite graph defined in the given name
		/// </summary>
		/// <param name="stName">Name of the desired graph</param>
		/// <returns>Only one specified graph</returns>
		public IGraphInterface GetGraph (string stName)
		{
			foreach (Graph gTmp in this.gGraph)
			{
				if (gTmp.GetProperties ().StTypeName == stName)
					return gTmp;
			}
			return null;
		}

		/// <summary>
		/// Gets the graph defined at the given index
		/// </summary>
		/// <param name="nIndex">Index of the graph to return</param>
		/// <returns>Given graph</returns>
		public IGraphInterface GetGraph (int nIndex)
		{
			if (nIndex < this.gGraph.Count)
				return (IGraphInterface)gGraph[nIndex];
			else
				return null;
		}

		/// <summary>
		/// Gets a list of all axis availabe in the given drawing space
		/// </summary>
		/// <returns>A list of all axis systems</returns>
		public IAxisSystemInterface[] GetAxis()
		{
			if(this.aAxisSystem.Count > 0)
				return (IAxisSystemInterface[])this.aAxisSystem.ToArray(typeof(AxisSystem));
			else
				return null;
		}

		/// <summary>
		/// Get a specific axis
		/// </summary>
		/// <param name="nIndex">The index on the axislist to query</param>
		/// <returns>The axis at the given index</returns>
		public IAxisSystemInterface GetAxis (int nIndex)
		{
			if (nIndex >= 0 && this.aAxisSystem.Count > nIndex)
				return (IAxisSystemInterface)aAxisSystem[nIndex];
			else
				return null;
		}

		/// <summary>
		/// Avoid screen flicking by setting this flag one time before an update and then
		/// reset it again when the update is complete.
		/// </summary>
		public void BeginUpdate()
		{
			this.bDontPaint = true;
		}
		/// <summary>
		/// Reset the "don't paint" flag
		/// </summary>
		public void EndUpdate()
		{
			this.bDontPaint = false;
		}

		#region Overriden member functions of base class Control
		/// <summary>
		/// Clean up resources
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Graphs are not disposed here, so their axis subscriptions remain.
				this.aAxisSystem.Clear();
				this.gGraph.Clear();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Overwrite this to change input characters
		/// </summary>
		/// <param name="c">
		/// Input character
		/// </param>
		/// <returns>
		/// Success flag
		/// </returns>
		protected override bool IsInputChar(char c)
		{
			return true;
		}

		/// <summary>
		/// Overwrite this to change input keys
		/// </summary>
		/// <param name="key">
		/// Input key code
		/// </param>
		/// <returns>
		/// Success flag
		/// </returns>
		protected override bool IsInputKey(Keys key)
		{
			return true;
		}

		/// <summary>
		/// Draws the graphs, the axis and its descriptions on the background in the given color
		/// Control overrides OnPaint() from the Control class
		/// </summary>
		/// <param name="e">
		/// eventobject for drawing the outline of the drawing sapce
		/// </param>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				// Exceptions anywhere in painting are swallowed so a bad graph cannot break the
				// window. base.OnPaint and its Paint event are then skipped.
				this.ResumeLayout(false);
				if(this.bDontPaint)
					return;
				
				if(this.Selected)
					e.Graphics.FillRectangle(this.brushOnSelection, this.ClientRectangle);
				else
					e.Graphics.FillRectangle(this.brushBack, this.ClientRectangle);

				e.Graphics.DrawRectangle(this.pSelectionPen, this.rSelection);
				// Paint the first Axis 
				if(this.aAxisSystem != null && this.aAxisSystem.Count > 0)
					((AxisSystem)this.aAxisSystem[0]).Paint(e, this);

				// When X is bound, every further axis takes the first axis's X frontiers before
				// painting. The lock bit 1 is traded for bit 4 so that SetViewPort accepts the
				// change.
				if (this.aAxisSystem != null && this.aAxisSystem.Count > 1 && this.BindAllXAxis)
				{
					AxisSystem		asTmp;
					object[]		oTemp;

					asTmp			= (AxisSystem)this.aAxisSystem[0];
					oTemp			= asTmp.GetViewPort(true);
					for(int i=1; i<this.aAxisSystem.Count; i++)
					{
						AxisSystem		asTmp1		= (AxisSystem)this.aAxisSystem[i];
						object[]		oTemp1		= asTmp1.GetViewPort(true);
						if(asTmp1.TcXXConverter.ConvertToNumber(oTemp1[0]) != asTmp.TcXXConverter.ConvertToNumber(oTemp[0]) ||
							asTmp1.TcXXConverter.ConvertToNumber(oTemp1[1]) != asTmp.TcXXConverter.ConvertToNumber(oTemp[1]))
						{
							// Note that .NET REQUIRES us to give out those local objects in parameters
							if((asTmp1.ForceFrontiers & 1) == 1)
							{
								asTmp1.ForceFrontiers &= ~1;
								asTmp1.ForceFrontiers |= 4;
							}
							// The same variable receives both old-value outputs, and the values
							// are discarded.
							asTmp1.SetViewPort(oTemp, null, out oTemp1, out oTemp1);
							asTmp1.OnViewPortChanged(this);
						}
					}
				}
				// Some other Axis ?
				for(int i=1; this.aAxisSystem != null && i<this.aAxisSystem.Count; i++)
					((AxisSystem)this.aAxisSystem[i]).Paint(e, this);

				// Paint graphs
				for(int i=0; this.gGraph != null && i<this.gGraph.Count; i++)
				{
					((Graph)(this.gGraph[i])).Paint(e, this);
				}

				//
				// Add cursors above
				//
				foreach(PlotLibCursor plTmp in this.plclCurserList)
				{
					plTmp.Paint(e);
				}
			}
			catch (Exception ec)
			{
				String messageString = ec.Message.ToString();

				return;
			}
			base.OnPaint(e);
		}

		#endregion

		#region AxisSystem Class
		/// <summary>
		/// An axis system, where the graphs can be plotted on. This can consist of up to two axes.
		/// </summary>
		public class AxisSystem : IAxisSystemInterface, IAxisSystemInterface2
		{
			#region Events
			/// <summary>
			/// Delegate to call on viewport changes - helps redraw inconsistencies in axis.
			/// </summary>
			/// <param name="pl"></param>
			public delegate void ViewPortChangedEventHandler(PlotLib pl);

			/// <summary>
			/// Event is called on viewport changes.
			/// </summary>
			public event ViewPortChangedEventHandler ViewPortChanged;
			#endregion
			public PlotLibTypeConverter	TcXXConverter, M_tcYYConverter;
			public AxisSystemConfigClass PAxisConfig;
			/// <summary>
			/// The maximum and minimum boundaries of this axis. Stored as objects according to its
			/// settings.
			/// </summary>
			private object[]	oFrontiersX, oFrontiersY;
			/// <summary>
			/// Flags for fixed frontier modes on both directions.
			/// </summary>
			private int			nForceFrontiers;
			private ArrayList arylstMax = new ArrayList();
			private ArrayList arylstMin = new ArrayList();
			/// <summary>
			/// The position of the axes.
			/// The value should be one of -2, -1, 0, 1 or 2.
			/// </summary>
			private Point		pPosition;
			/// <summary>
			/// The normed direction of this axis.
			/// The value can be either -1 or 1.
			/// </summary>
			private Point		pDirection;
			/// <summary>
			/// An array containing descriptions for all subdivisions within one of the axes.
			/// Each subdivision description is saved within an independent
			/// <see cref="SubDivisionConfigClass"></see> object.
			/// </summary>
			private SubDivisionConfigClass[]	pSubDivisionsX, pSubDivisionsY;
			private Pen			pPen;

			/// <summary>
			/// Creates a new empty axis system.
			/// </summary>
			public AxisSystem()
			{
			}

			/// <summary>
			/// Constructs an axis with the given configuration object.
			/// </summary>
			/// <param name="config">
			/// The configurartion object to use for the axis.
			/// </param>
			public AxisSystem(AxisSystemConfigClass config)
			{
				this.EditProperties(config);
			}

			/// <summary>
			/// Forces particular frontiers to a given value
			/// (may be changed later by interactive actions)
			/// </summary>
			public int ForceFrontiers
			{
				get
				{
					return this.nForceFrontiers;
				}
				set
				{
					this.nForceFrontiers = value;
				}
			}

			#region Rounder
			public static float PlotLibRounder(float fValue, float fStepSize)
			{
				// The step exponent picks the rounding digit one decade below the step. A step of
				// 250 gives floor(log10 250)-1 = 1, so values round to tens (1234.7 becomes 1230).
				// A step of 0.05 gives -3, so values keep three decimals.
				int nTmp = (int)Math.Floor(Math.Log10(fStepSize))-1;

				// A very large or very small step, or a non-finite log from a zero or negative
				// step, leaves the value unrounded.
				if(nTmp < -15 || nTmp > 15)
					return fValue;
				if(nTmp >= 0)
					fValue = (float)Math.Round(fValue/Math.Pow(10, nTmp), 0)*(float)Math.Pow(10, nTmp);
				else
					fValue = (float)Math.Round((double)fValue, -nTmp);
				return fValue;
			}
			#endregion

			#region Event invokers
			/// <summary>
			/// Event invoker for viewport changed. PlotLib objects, later to repaint, must pass over their
			/// PlotLib reference.
			/// </summary>
			/// <param name="pl"></param>
			public void OnViewPortChanged(PlotLib pl)
			{
				// Make sure that we have an event.
				if(this.ViewPortChanged == null)
					return;
				// Call event.
				this.ViewPortChanged(pl);
			}
			#endregion
			#region Max/Min functionality
			/// <summary>
			/// Reports new Maxima and Minimuma to be evaluated and wether the graph expects a repaint.
			/// </summary>
			/// <param name="pMin"></param>
			/// <param name="pMax"></param>
			/// <returns></returns>
			public bool ReportNewMaxMin(object[] pMin, object[] pMax)
			{
				bool bReturn		= true;

				// Arrays with missing entries are dropped, and false tells the caller that at
				// least one of min/max was not stored.
				if(pMax != null && pMax.Length > 1 && pMax[0] != null && pMax[1] != null)
					this.arylstMax.Add(pMax);
				else
					bReturn = false;
				if(pMin != null && pMin.Length > 1 && pMin[0] != null && pMin[1] != null)
					this.arylstMin.Add(pMin);
				else
					bReturn = false;
				return bReturn;
			}

			/// <summary>
			/// Evaluates and returns the absolute maximum over all reported maxima.
			/// </summary>
			/// <returns></returns>
			public object[] EvaluateMax()
			{
				object[]	oReturn;

				if(arylstMax.Count > 0)
				{
					oReturn		= (object[])arylstMax[0];
					foreach(object[] oTmp in arylstMax)
						if (oTmp[0] != null && oTmp[1] != null)
						{
							oReturn[0] = TcXXConverter.ConvertToNumber(oTmp[0]) > TcXXConverter.ConvertToNumber(oReturn[0]) ? oTmp[0] : oReturn[0];
							oReturn[1] = M_tcYYConverter.ConvertToNumber(oTmp[1]) > M_tcYYConverter.ConvertToNumber(oReturn[1]) ? oTmp[1] : oReturn[1];
						}
				}
				else
					oReturn		= null;
				arylstMax.Clear();

				return oReturn;
			}

			/// <summary>
			/// Evaluates and returns the absolute minimum over all reported minima.
			/// </summary>
			/// <returns></returns>
			public object[] EvaluateMin()
			{
				object[]	oReturn;

				if(arylstMin.Count > 0)
				{
					oReturn		= (object[])arylstMin[0];
					foreach(object[] oTmp in arylstMin)
					{
						// The min loop has no null check, unlike EvaluateMax. ReportNewMaxMin only
						// stores arrays whose two entries are non-null.
						oReturn[0] = TcXXConverter.ConvertToNumber(oTmp[0]) < TcXXConverter.ConvertToNumber(oReturn[0]) ? oTmp[0] : oReturn[0];
						oReturn[1] = M_tcYYConverter.ConvertToNumber(oTmp[1]) < M_tcYYConverter.ConvertToNumber(oReturn[1]) ? oTmp[1] : oReturn[1];
					}
				}
				else
					oReturn		= null;
				arylstMin.Clear();

				return oReturn;
			}
			#endregion

			/// <summary>
			/// Change all properties of the axes with a new configuration
			/// </summary>
			/// <param name="pAxisConfig">
			/// The new configuration
			/// </param>
			/// <returns>
			/// A boolean that indicates the success of this operation
			/// </returns>
			public bool EditProperties(AxisSystemConfigClass pAxisConfig)
			{
				bool bReturn			= true;

				this.TcXXConverter				= pAxisConfig.TcConverterX;
				this.M_tcYYConverter				= pAxisConfig.TcConverterY;
				this.oFrontiersX				= new object[2];
				this.oFrontiersX[0]				= this.TcXXConverter.ConvertBackToObject(pAxisConfig.XFrontiers[0]);
				this.oFrontiersX[1]				= this.TcXXConverter.ConvertBackToObject(pAxisConfig.XFrontiers[1]);
				this.oFrontiersY				= new object[2];
				this.oFrontiersY[0]				= this.M_tcYYConverter.ConvertBackToObject(pAxisConfig.YFrontiers[0]);
				this.oFrontiersY[1]				= this.M_tcYYConverter.ConvertBackToObject(pAxisConfig.YFrontiers[1]);
				this.pPosition					= pAxisConfig.PPosition;
				this.pPosition.X				= pPosition.X;
				this.pPosition.Y				= pPosition.Y;
				this.pDirection					= pAxisConfig.PDirection;
				// Direction is normalised to -1, 0 or 1. The conversions treat anything other than
				// 1 as reversed.
				this.pDirection.X				= Math.Sign(this.pDirection.X);
				this.pDirection.Y				= Math.Sign(this.pDirection.Y);
				this.pSubDivisionsX				= pAxisConfig.PsubX;
				this.pSubDivisionsY				= pAxisConfig.PsubY;
				nForceFrontiers					= pAxisConfig.NForceFrontiers;
				if(pAxisConfig.PPen != null)
					this.pPen					= pAxisConfig.PPen;

				if(oFrontiersX.GetLength(0) < 2)
					bReturn						= false;
				if(oFrontiersY.GetLength(0) < 2)
					bReturn						= false;
				// Only needed internally for the config dialog
				this.PAxisConfig				= pAxisConfig;
				return bReturn;
			}

			/// <summary>
			/// Retrieves the axis configuration from this object.
			/// </summary>
			/// <returns></returns>
			public AxisSystemConfigClass GetProperties()
			{
				return this.PAxisConfig;
			}
			#region ViewPort & Frontier/Point Conversion
			/// <summary>
			/// Change the drawing frontiers of this axis system.
			/// Changes on the x axis are denied if its frontiers are forced.
			/// </summary>
			/// <param name="tempOFrontiersX"></param>
			/// <param name="tempOFrontiersY"></param>
			/// <param name="oldX"></param>
			/// <param name="oldY"></param>
			/// <returns></returns>
			public bool SetViewPort(object[] tempOFrontiersX, 
				object[] tempOFrontiersY, out object[] oldX, out object[] oldY)
			{
				bool bReturn			= false;

				// The old frontiers are copies, so callers keep them unaffected by the in-place
				// updates below.
				oldX					= (object[])oFrontiersX.Clone();
				oldY					= (object[])oFrontiersY.Clone();

				// Bit 1 locks the X frontiers. Changes are then refused, and Y is not applied
				// either, because the Y branch lives inside the else.
				if ((nForceFrontiers & 1) == 1 || tempOFrontiersX == null)
				{
					// Deny changes on X axis
					bReturn				= false;
				}
				else
				{
					if (oFrontiersX == null)
					{
						oFrontiersX		= tempOFrontiersX;
						bReturn			= true;
					}
					else
					{
						for(int i=0;i<oFrontiersX.GetLength(0) && i<tempOFrontiersX.GetLength(0);i++)
						{
							// Frontiers are compared by reference, so two boxed values that are
							// equal still count as a change and return true.
							if(oFrontiersX[i] != tempOFrontiersX[i])
							{
								oFrontiersX[i] 	= tempOFrontiersX[i];
								bReturn 		= true;
							}
						}
					}
					if(tempOFrontiersY != null)
					{
						if (oFrontiersY == null)
						{
							oFrontiersY 	= tempOFrontiersY;
							bReturn 		= true;
						}
						else
						{
							for(int i=0; i<oFrontiersY.GetLength(0) && i<tempOFrontiersY.GetLength(0);i++)
							{
								if(oFrontiersY[i] != tempOFrontiersY[i])
								{
									oFrontiersY[i] 	= tempOFrontiersY[i];
									bReturn 		= true;
								}
							}
						}
					}
					else
						bReturn					= false;
				}
				return bReturn;
			}

			/// <summary>
			/// Returns the current view port.
			/// </summary>
			/// <param name="bReturnX">
			/// Basically a flag, wether the data according to the Y axis or the X axis is returned.
			/// </param>
			/// <returns>
			/// An arbitrary object array, see parameter description.
			/// </returns>
			public object[] GetViewPort(bool bReturnX)
			{
				if(!bReturnX)
					return oFrontiersY;
				return oFrontiersX;
			}

			/// <summary>
			/// Resize this AxisSystem to the given factor.
			/// </summary>
			/// <param name="factor"></param>
			public void Resize(PointF factor)
			{
				for(int i=0;i<pSubDivisionsX.Length;i++)
				{
					// Each resize builds a new font from the current one, so scaling compounds
					// over repeated resizes.
					pSubDivisionsX[i].FLabelFont = new Font(pSubDivisionsX[i].FLabelFont.Name, pSubDivisionsX[i].FLabelFont.Size*(float)Math.Sqrt(factor.X));
				}
				for(int i=0;i<pSubDivisionsY.Length;i++)
				{
					pSubDivisionsY[i].FLabelFont = new Font(pSubDivisionsY[i].FLabelFont.Name, pSubDivisionsY[i].FLabelFont.Size*(float)Math.Sqrt(factor.Y));
				}
			}

			/// <summary>
			/// Inverse funtion to <see cref ="RealToVirtual"/>. Transforms a point in the virtual world
			/// to its actual coordinates on the screen or on paper.
			/// </summary>
			/// <param name="p"></param>
			/// <param name="pb"></param>
			/// <returns></returns>
			public PointF VirtualToReal(PointF p, PlotLib pb)
			{
				if(oFrontiersX == null || oFrontiersX.GetLength(0) < 2 ||
					oFrontiersX[0] == null || oFrontiersX[1] == null ||
					oFrontiersY == null || oFrontiersY.GetLength(0) < 2 ||
					oFrontiersY[0] == null || oFrontiersY[1] == null)
					return new PointF(0, 0);

				float fXMax		= TcXXConverter.ConvertToNumber(oFrontiersX[1]);
				float fXMin		= TcXXConverter.ConvertToNumber(oFrontiersX[0]);
				float fYMax		= M_tcYYConverter.ConvertToNumber(oFrontiersY[1]);
				float fYMin		= M_tcYYConverter.ConvertToNumber(oFrontiersY[0]);

				// Just prevent a SIGFPE
				if(fXMax-fXMin == 0 || fYMax-fYMin == 0)
					return new PointF(0, 0);

				float lTmpOriginX		= ((PlotLib)pb).PaintingAreaOrigin.X;
				float lTmpMaxX			= (float)(((PlotLib)pb).PaintingAreaSize.X+lTmpOriginX-1);
				float lTmpOriginY		= ((PlotLib)pb).PaintingAreaOrigin.Y;
				double lTmpMaxY			= (double)(((PlotLib)pb).PaintingAreaSize.Y+lTmpOriginY-1);
				float lTmpStepX			= (float)((lTmpMaxX-lTmpOriginX)/(fXMax-fXMin));
				double lTmpOriginYD		= (double)lTmpOriginY;
				float lTmpStepY			= (float)((lTmpMaxY-lTmpOriginYD)/(fYMax-fYMin));

				// Maps a value to pixels. With direction 1 the minimum sits at the origin, with
				// direction -1 the maximum does. Example: frontiers 0..100 on a 201 pixel wide
				// area starting at 10 give a step of 2, so x=25 maps to 10+2*25=60, or to
				// 10+2*(100-25)=160 when the direction is reversed.
				p.X			= this.pDirection.X != 1 ? lTmpOriginX + (float)(-1.0 * lTmpStepX *(p.X-fXMax)) : lTmpOriginX + lTmpStepX *(p.X-fXMin);
				p.Y			= this.pDirection.Y != 1 ? lTmpOriginY + (float)(-1.0 * lTmpStepY *(p.Y-fYMax)) : lTmpOriginY + lTmpStepY *(p.Y-fYMin);

				return p;
			}

			/// <summary>
			/// Transforms a point on the screen or paper to its actual coordinates in the virtual world.
			/// </summary>
			/// <param name="p"></param>
			/// <param name="pb"></param>
			/// <returns></returns>
			public PointF RealToVirtual(PointF p, PlotLib pb)
			{
				if(oFrontiersX == null || oFrontiersX.Length < 2 ||
					oFrontiersX[0] == null || oFrontiersX[1] == null ||
					oFrontiersY == null || oFrontiersY.Length < 2 ||
					oFrontiersY[0] == null || oFrontiersY[1] == null)
					return p;
				// Get the maximum and minimum frontier values
				float fXMax		= TcXXConverter.ConvertToNumber(oFrontiersX[1]);
				float fXMin		= TcXXConverter.ConvertToNumber(oFrontiersX[0]);
				float fYMax		= M_tcYYConverter.ConvertToNumber(oFrontiersY[1]);
				float fYMin		= M_tcYYConverter.ConvertToNumber(oFrontiersY[0]);
				// and the maximum and minimum screen/paper coordinates
				float lTmpOriginX		= ((PlotLib)pb).PaintingAreaOrigin.X;
				float lTmpMaxX			= (float)(((PlotLib)pb).PaintingAreaSize.X+lTmpOriginX-1);
				float lTmpOriginY		= ((PlotLib)pb).PaintingAreaOrigin.Y;
				float lTmpMaxY			= (float)(((PlotLib)pb).PaintingAreaSize.Y+lTmpOriginY-1);
				float lTmpStepX, lTmpStepY;

				// Don't divide by zero... :)
				if(lTmpMaxX == 0 || lTmpMaxY == 0)
					return p;
				lTmpStepX		= (float)((fXMax-fXMin)/(lTmpMaxX-lTmpOriginX));
				lTmpStepY		= (float)((fYMax-fYMin)/(lTmpMaxY-lTmpOriginY));
				// Convert screen coordinates to virtual coordinates:
				p.X			= (float) ((p.X - lTmpOriginX) * lTmpStepX);
				p.Y			= (float) ((p.Y - lTmpOriginY) * lTmpStepY);
				// This undoes the offset in VirtualToReal. The scaled distance is added to the
				// minimum for direction 1 and subtracted from the maximum for direction -1, so
				// both conversions agree for either orientation.
				p.X			= (float) (this.pDirection.X * p.X + (this.pDirection.X == 1 ? fXMin : fXMax));
				p.Y			= (float) (this.pDirection.Y * p.Y + (this.pDirection.Y == 1 ? fYMin : fYMax));

				return p;
			}
			#endregion
			#region Axis Drawing
			/// <summary>
			/// Paint the axes.
			/// This function can adapt the boundaries of this axis.
			/// </summary>
			/// <param name="e">
			/// Graphics context
			/// </param>
			/// <param name="pl">
			/// PlotLib object providing dimension and position information of the graph space
			/// </param>
			/// <returns>
			/// A boolean to indicate the success of this operation
			/// </returns>
			public bool Paint(PaintEventArgs e, PlotLib pl)
			{
				Graphics gTmp		= e.Graphics;
				Pen pTmp = Pens.Black;

				// Check for existence of Graph Space
				if(pl == null)
				{
					return false;
				}
				// Draw a rectangle around the drawing space
				else
				{
					gTmp.DrawRectangle(pTmp, ((PlotLib)pl).PaintingAreaOrigin.X,
						((PlotLib)pl).PaintingAreaOrigin.Y,
						((PlotLib)pl).PaintingAreaSize.X,
						((PlotLib)pl).PaintingAreaSize.Y);
				}

				// Evaluate and perform dynamic actions (like redefining the frontiers of the axes)
				object[] oMax	= this.EvaluateMax();
				object[] oMin	= this.EvaluateMin();
				bool bChange				= false;

				if(oMax != null && oMin != null)
				{
					// The flags in nForceFrontiers are respected
					if((nForceFrontiers & 8) != 0)
					{
						float fTmp		= TcXXConverter.ConvertToNumber(oFrontiersX[1])-TcXXConverter.ConvertToNumber(oFrontiersX[0]);
						float fMax		= TcXXConverter.ConvertToNumber(oMax[0]);
						float fMin		= TcXXConverter.ConvertToNumber(oMin[0]);

						if((fMax-fMin) < fTmp)
						{
							oFrontiersX[1]	= this.TcXXConverter.ConvertBackToObject((float)(fMin + fTmp));
							oFrontiersX[0]	= oMin[0];
							bChange			= true;
						}
						else if(oFrontiersX[1] != oMax[0] || oFrontiersX[0] != this.TcXXConverter.ConvertBackToObject((float)(fMax-fTmp)))
						{
							oFrontiersX[1]	= oMax[0];
							oFrontiersX[0]	= this.TcXXConverter.ConvertBackToObject((float)(fMax-fTmp));
							bChange			= true;
						}
					}
					else if((nForceFrontiers & 3) != 0)
					{
						if((oFrontiersX[1] != oMax[0] || oFrontiersX[0] != oMin[0]) &&
							oMax[0] != oMin[0])
						{
							oFrontiersX[1]		= oMax[0];
							oFrontiersX[0]		= oMin[0];
							bChange				= true;
						}
					}
				}
				if(oMax != null && oMin != null)
				{
					// Bit 16 keeps the Y height and anchors the top to the data maximum. For
					// unsigned Y types whose bottom would go below 0, the window is pinned at
					// 0..height instead.
					if((nForceFrontiers & 16) != 0)
					{
						float fTmp		= M_tcYYConverter.ConvertToNumber(oFrontiersY[1])-M_tcYYConverter.ConvertToNumber(oFrontiersY[0]);
						float fMax		= M_tcYYConverter.ConvertToNumber(oMax[1]);

						if(oMax[1] != oFrontiersY[1])
						{
							if(this.M_tcYYConverter.Unsigned && (fMax-fTmp) < 0)
							{
								this.oFrontiersY[1]	= this.M_tcYYConverter.ConvertBackToObject(fTmp);
								this.oFrontiersY[0]	= this.M_tcYYConverter.ConvertBackToObject(0);
								bChange				= true;
							}
							else
							{
								this.oFrontiersY[1]	= oMax[1];
								this.oFrontiersY[0]	= this.M_tcYYConverter.ConvertBackToObject((float)(fMax-fTmp));
								bChange				= true;
							}
						}
					}
					else if((nForceFrontiers & 5) != 0)
					{
						if(oFrontiersY[1] != oMax[1] || oFrontiersY[0] != oMin[1])
						{
							// test on max and min; if they're the same the min is chosen
							if(oMax[1] != oMin[1])
							{
								oFrontiersY[1]		= oMax[1];
								oFrontiersY[0]		= oMin[1];
								bChange				= true;
							}
							else
							{
								float fMax			= this.M_tcYYConverter.ConvertToNumber(oMax[1]);
								float fCmpHigh		= this.M_tcYYConverter.ConvertToNumber(oFrontiersY[1]);
								float fCmpLow		= this.M_tcYYConverter.ConvertToNumber(oFrontiersY[0]);

								if(fMax > fCmpHigh)
									oFrontiersY[1]	= oMax[1];
								else if (fMax < fCmpLow)
									oFrontiersY[0]	= oMin[1];
								bChange				= true;
							}
						}
					}
				}
				// Trigger redraw of (all) bound axis
				if(bChange)
					this.OnViewPortChanged(pl);

				// Prepare drawing
				if(oFrontiersX == null || oFrontiersX.GetLength(0) < 2 ||
					oFrontiersX[0] == null || oFrontiersX[1] == null ||
					oFrontiersY == null || oFrontiersY.GetLength(0) < 2 ||
					oFrontiersY[0] == null || oFrontiersY[1] == null ||
					pl == null)
					return false;

				float fXMax		= TcXXConverter.ConvertToNumber(oFrontiersX[1]);
				float fXMin		= TcXXConverter.ConvertToNumber(oFrontiersX[0]);
				float fYMax		= M_tcYYConverter.ConvertToNumber(oFrontiersY[1]);
				float fYMin		= M_tcYYConverter.ConvertToNumber(oFrontiersY[0]);
				float	x1		= ((PlotLib)pl).PaintingAreaOrigin.X;
				float	x2		= (float)(((PlotLib)pl).PaintingAreaSize.X+x1-1);
				float	y1		= ((PlotLib)pl).PaintingAreaOrigin.Y;
				float	y2		= (float)(((PlotLib)pl).PaintingAreaSize.Y+y1-1);
				// Start and end point of the x-axis
				float	xH1		= x1, xH2 = x2, yH1, yH2;
				// Start and end point of the y-axis
				float	yV1		= y1, yV2 = y2, xV1, xV2;
				Font fDescriptionXFont	= this.GetProperties().FDescriptionXFont;
				Font fDescriptionYFont	= this.GetProperties().FDescriptionYFont;

				// Calculate the position of the x-axis
				switch(pPosition.X)
				{
					case -1:
						yH1 = yH2 = y2;
						break;
					case 1:
						yH1 = yH2 = y1;
						break;
					default:
						// A product of at most 0 means the Y range contains zero, so the X axis
						// is drawn at the zero line. Example: Y -50..150 on rows 0..199 gives
						// 199*50/200 = 49.75 from the top, which is mirrored for direction -1.
						if((double)fYMax * fYMin <= 0)
						{
							yH1 = yH2 = y1 + Math.Abs((float)((y2-y1)*(double)fYMin/((double)fYMax-fYMin)));
							if(pDirection.Y == -1)
								yH1 = yH2 = y2 + y1 - yH2;
						}
						else
						{
							// A range without zero falls back to -2 for bottom, 2 for top,
							// otherwise the middle.
							if(pPosition.X == -2)
								yH1 = yH2 = y2;
							else if(pPosition.X == 2)
								yH1 = yH2 = y1;
							else
								yH1 = yH2 = y1 + (float)((y2-y1)/2.0);
						}
						break;
				}

				if(GetProperties().NDescriptionXStyle != 0 && GetProperties().StDescriptionXText != null && GetProperties().StDescriptionXText.Length > 0)
				{
					// Adjust font of x-description to size of graph with default, otherwise higher than graph
					if(fDescriptionXFont == null && GetProperties().PsubX != null && GetProperties().PsubX.Length > 0)
						fDescriptionXFont = GetProperties().PsubX[GetProperties().PsubX.Length-1].FLabelFont;
					SizeF	fTmpSize = e.Graphics.MeasureString(GetProperties().StDescriptionXText, fDescriptionXFont);
					switch(GetProperties().NDescriptionXStyle)
					{
						case 1:
							// Description style 1 pushes the X axis down far enough for the text
							// to fit above it. Style 2 pulls it up from the control bottom.
							if(yH2 <= fTmpSize.Height)
								yH2 = yH1 = fTmpSize.Height;
							break;
						case 2:
							if(yH2 >= pl.Bottom - fTmpSize.Height)
								yH2 = yH1 = pl.Bottom - fTmpSize.Height;
							break;
					}
				}

				// Calculate the position of the y-axis
				switch(pPosition.Y)
				{
					case -1:
						xV1 = xV2 = x2;
						break;
					case 1:
						xV1 = xV2 = x1;
						break;
					default:
						if((double)fXMax * fXMin <= 0)
						{
							xV2 = xV1 = x1 + Math.Abs((float)((x2-x1)*(double)fXMin/((double)fXMax-fXMin)));
							if(pDirection.X == -1)
								xV2 = xV1 = x2 + x1 - xV2;
						}
						else
						{
							if(pPosition.Y == 2)
								xV1 = xV2 = x1;
							else if(pPosition.Y == -2)
								xV1 = xV2 = x2;
							else
								xV1 = xV2 = x1 + (float)((x2-x1)/2.0);
						}
						break;
				}

				if(GetProperties().NDescriptionYStyle != 0 && GetProperties().StDescriptionYText != null && GetProperties().StDescriptionYText.Length > 0)
				{
					if(fDescriptionYFont == null && GetProperties().PsubY != null && GetProperties().PsubY.Length > 0)
						fDescriptionYFont = GetProperties().PsubY[GetProperties().PsubY.Length-1].FLabelFont;
					SizeF		fTmpSize		= e.Graphics.MeasureString(GetProperties().StDescriptionYText, fDescriptionYFont);

					switch(GetProperties().NDescriptionYStyle)
					{
						case 4:
							if(xV2 <= fTmpSize.Height)
								xV2 = xV1 = fTmpSize.Width;
							break;
						case 8:
							if(xV2 >= pl.Width - fTmpSize.Height)
								xV2 = xV1 = (float)(pl.Width-fTmpSize.Width);
							break;
					}
				}

				// Paint the axes
				ArrayList[][] alMarks = new ArrayList[2][];
				// Paint the axes cycle 1
				alMarks[0] = PaintSubDivisions(e, pl, pSubDivisionsX, xH1, yH1, xH2, yH2);
				alMarks[1] = PaintSubDivisions(e, pl, pSubDivisionsY, xV1, yV1, xV2, yV2);
				// Paint the axes cycle 2
				if(pl.ShowXAxis)
					PaintLabels(alMarks[0], e, pl, pSubDivisionsX, xH1, yH1, xH2, yH2, true);
				PaintLabels(alMarks[1], e, pl, pSubDivisionsY, xV1, yV1, xV2, yV2, false);
				// draw main axis
				if (pl.ShowXAxis)
					e.Graphics.DrawLine(pPen, xH1, yH1, xH2, yH2);
				e.Graphics.DrawLine(pPen, xV1, yV1, xV2, yV2);

				// paint arrow of the x-axis
				if(((PAxisConfig.NPaintArrow & PLPA_PAINTFILL) != 0 || (PAxisConfig.NPaintArrow & PLPA_PAINTNORMAL) != 0) && (PAxisConfig.NPaintArrow & PLPA_HIDEX) == 0)
				{
					if((PAxisConfig.NPaintArrow & PLPA_PAINTFILL) != 0)
					{
						PointF[] pPolygon = new PointF[3];
						pPolygon[0] = new PointF(this.pDirection.X == -1 ? xH1+3 : xH2-3, this.pDirection.X == -1 ? yH1-3 : yH2-3);
						pPolygon[1] = new PointF(this.pDirection.X == -1 ? xH1 : xH2, this.pDirection.X == -1 ? yH1 : yH2);
						pPolygon[2] = new PointF(this.pDirection.X == -1 ? xH1+3 : xH2-3, this.pDirection.X == -1 ? yH1+3 : yH2+3);
						e.Graphics.DrawPolygon(pPen, pPolygon);
						e.Graphics.FillPolygon(new SolidBrush(pPen.Color), pPolygon);
					}
					else
					{
						if(this.pDirection.X == -1)
						{
							e.Graphics.DrawLine(pPen, xH1+3, yH1-3, xH1, yH1);
							e.Graphics.DrawLine(pPen, xH1+3, yH1+3, xH1, yH1);
						}
						else
						{
							e.Graphics.DrawLine(pPen, xH2-3, yH2-3, xH2, yH2);
							e.Graphics.DrawLine(pPen, xH2-3, yH2+3, xH2, yH2);
						}
					}
				}
				// paint arrow of the y-axis
				if(((PAxisConfig.NPaintArrow & PLPA_PAINTFILL) != 0 || (PAxisConfig.NPaintArrow & PLPA_PAINTNORMAL) != 0) && (PAxisConfig.NPaintArrow & PLPA_HIDEY) == 0)
				{
					if((PAxisConfig.NPaintArrow & PLPA_PAINTFILL) != 0)
					{
						PointF[] pPolygon = new PointF[3];
						pPolygon[0] = new PointF(pDirection.Y == -1 ? xV1-3 : xV2-3, pDirection.Y == -1 ? yV1+3 : yV2-3);
						pPolygon[1] = new PointF(pDirection.Y == -1 ? xV1 : xV2, pDirection.Y == -1 ? yV1 : yV2);
						pPolygon[2] = new PointF(pDirection.Y == -1 ? xV1+3 : xV2+3, pDirection.Y == -1 ? yV1+3 : yV2-3);
						e.Graphics.DrawPolygon(pPen, pPolygon);
						e.Graphics.FillPolygon(new SolidBrush(pPen.Color), pPolygon);
					}
					else
					{
						if(this.pDirection.Y == -1)
						{
							e.Graphics.DrawLine(pPen, xV1-3, yV1+3, xV1, yV1);
							e.Graphics.DrawLine(pPen, xV1+3, yV1+3, xV1, yV1);
						}
						else
						{
							e.Graphics.DrawLine(pPen, xV2-3, yV2-3, xV2, yV2);
							e.Graphics.DrawLine(pPen, xV2+3, yV2-3, xV2, yV2);
						}
					}
				}

				// Add the description of the x-axis at the end of the x-axis
				if(GetProperties().NDescriptionXStyle != 0 && GetProperties().StDescriptionXText != null && fDescriptionXFont != null)
				{
					SizeF		fTmpSize		= e.Graphics.MeasureString(GetProperties().StDescriptionXText, fDescriptionXFont);

					// Style 1 has the text exactly at the end of the axis, otherwise the text is under the axis
					if(GetProperties().NDescriptionXStyle == 1)
						e.Graphics.DrawString(GetProperties().StDescriptionXText, fDescriptionXFont, new SolidBrush(pPen.Color), xH2-fTmpSize.Width, yH2-fTmpSize.Height, StringFormat.GenericDefault);
					else
						e.Graphics.DrawString(GetProperties().StDescriptionXText, fDescriptionXFont, new SolidBrush(pPen.Color), xH2-fTmpSize.Width, yH2+1, StringFormat.GenericDefault);
				}

				// Add the Description of the y-axis at the end of the y-axis
				if(GetProperties().NDescriptionYStyle != 0 && GetProperties().StDescriptionYText != null && GetProperties().PsubY.Length > 1)
				{
					StringFormat	sfTmp 	= new StringFormat(StringFormatFlags.DirectionVertical);
					SizeF			fTmpSize		= e.Graphics.MeasureString(GetProperties().StDescriptionYText, fDescriptionYFont);

					if(GetProperties().NDescriptionYStyle == 8)
						e.Graphics.DrawString(GetProperties().StDescriptionYText, fDescriptionYFont, new SolidBrush(pPen.Color), xV2+1, yV1+1, sfTmp);
					else
						e.Graphics.DrawString(GetProperties().StDescriptionYText, fDescriptionYFont, new SolidBrush(pPen.Color), xV2-fTmpSize.Height, yV1+1, sfTmp);
				}
				return true;
			}

			/// <summary>
			/// Reload this object with the last valid configuration
			/// </summary>
			public void RestoreConfig()
			{
				this.EditProperties(PAxisConfig);
			}
			#endregion
			#region Subdivision helper functions

			/// <summary>
			/// Internal function to paint the subdivisions on both or a single axis
			/// </summary>
			/// <returns>
			/// For every subdivision a list of the rectangles of its marks
			/// </returns>
			/// <param name="e">
			/// A graphics object to paint on
			/// </param>
			/// <param name="pb">
			/// The corresponding drawing space
			/// </param>
			/// <param name="psub">
			/// Reference to the subscription properties
			/// </param>
			/// <param name="x1">
			/// x1 parameter of the line where the subdivisions are plotted on
			/// </param>
			/// <param name="y1">
			/// y1 parameter of the line where the subdivisions are plotted on
			/// </param>
			/// <param name="x2">
			/// x2 parameter of the line where the subdivisions are plotted on
			/// </param>
			/// <param name="y2">
			/// y2 parameter of the line where the subdivisions are plotted on
			/// </param>
			private ArrayList[] PaintSubDivisions(PaintEventArgs e, PlotLib pb, SubDivisionConfigClass[] psub, float x1, float y1, float x2, float y2)
			{
				if(psub == null || psub.GetLength(0) == 0)
				{
					return null;
				}
				// Array to return, for every subdivision there is one list of its marks
				ArrayList[] alReturn	= new ArrayList[psub.Length];

				// Performance Fix: Convert them one time only and use that...
				float fX1			= pb.PaintingAreaOrigin.X;
				float fX2			= (float)(pb.PaintingAreaSize.X+fX1-1);
				float fY1			= pb.PaintingAreaOrigin.Y;
				float fY2			= (float)(pb.PaintingAreaSize.Y+fY1-1);
				float fXMax=pb.Width-1,fYMax=pb.Height-1;
				float fXMaxVal		= TcXXConverter.ConvertToNumber(this.oFrontiersX[1]);
				float fXMinVal		= TcXXConverter.ConvertToNumber(this.oFrontiersX[0]);
				float fYMaxVal		= M_tcYYConverter.ConvertToNumber(this.oFrontiersY[1]);
				float fYMinVal		= M_tcYYConverter.ConvertToNumber(this.oFrontiersY[0]);

				// Calculate to use the lines on the outside
				float	direction_x	= Math.Sign(y1 - y2);
				float	direction_y	= Math.Sign(x1 - x2);

				// Loop over all defined subdivisions
				for(int i=0; i < psub.GetLength(0); i++)
				{
					alReturn[i] = new ArrayList();

					if(psub[i].FDivision != 0)
					{
						// Distance in pixels between each division - no further checking
						float px			= (x2-x1) / psub[i].FDivision;
						float py			= (y2-y1) / psub[i].FDivision;

						// Loop over all subdivision marks
						for(int j=0; j < psub[i].FDivision; j++)
						{
							// Position of the j'th division mark
							float x3		= x1 + j * px, y3 = y1 + j * py;

							if(psub[i].BGrid)
								e.Graphics.DrawLine(psub[i].PGridPen, direction_x == 0 ? x3 : fX1, direction_y == 0 ? y3 : fY1, direction_x == 0 ? x3 : fX2, direction_y == 0 ? y3 : fY2);

							// Direction of the mark, turned at the borders of the control
							int directionX		= (x3 == 0 && direction_x != 0) ? 1 : (int)(Math.Sign(psub[i].PDirection.X) * direction_x);
							int endDirectionX	= (x3 == fXMax && direction_x != 0) ? -1 : directionX;
							int directionY		= (y3 == 0 && direction_y != 0) ? 1 : (int)(Math.Sign(psub[i].PDirection.Y) * direction_y);
							int endDirectionY	= (y3 == fYMax && direction_y != 0) ? -1 : directionY;
							RectangleF rCoordinates = new RectangleF(
								x3 - (endDirectionX == 0 ? psub[i].NSize / 2 * direction_x : 0),
								y3 - (endDirectionY == 0 ? psub[i].NSize / 2 * direction_y : 0),
								(float)((endDirectionX == 0 ? (double)(psub[i].NSize / 2) * direction_x : 0) + 
								(endDirectionX == 0 ? (double)(psub[i].NSize / 2) * direction_x : psub[i].NSize * endDirectionX)),
								(float)((endDirectionY == 0 ? (double)(psub[i].NSize / 2) * direction_y : 0) + 
								(endDirectionY == 0 ? (double)(psub[i].NSize / 2) * direction_y : psub[i].NSize * endDirectionY)));
							// Store the coordinates internally to avoid recalculation on describing
							alReturn[i].Add(rCoordinates);
							e.Graphics.DrawLine(psub[i].PPen, rCoordinates.Left, rCoordinates.Top, rCoordinates.Right, rCoordinates.Bottom);
						}

						// Draw last line on axis
						float xEnd		= x2, yEnd = y2;
						float wx		= psub[i].NSize*direction_x*Math.Sign(psub[i].PDirection.X);
						float wy		= psub[i].NSize*direction_y*Math.Sign(psub[i].PDirection.Y);
						// Prevent axis direction positions from being out of region..
						float fWrappedx = ((xEnd+wx) > fX2 || (xEnd+wx) < fX1) ? xEnd-wx : xEnd+wx;
						float fWrappedy = ((yEnd+wy) > fY2 || (yEnd+wy) < fY1) ? yEnd-wy : yEnd+wy;
						e.Graphics.DrawLine(psub[i].PPen, xEnd, yEnd, fWrappedx, fWrappedy);
						// This rectangle stores end coordinates as width/height, unlike the other
						// marks. It is used only for its Right/Bottom in PaintLabels.
						alReturn[i].Add(new RectangleF(xEnd, yEnd, fWrappedx, fWrappedy));
					}
					else if(psub[i].FDistance != 0)
					{
						float fDivision		= psub[i].FDistance;
						float fXDistFPix	= fXMaxVal-fXMinVal;
						float fYDistFPix	= fYMaxVal-fYMinVal;

						if(fXDistFPix != 0 && fYDistFPix != 0)
						{
							float fXZeroRatio	= 0.5f;
							float fYZeroRatio	= 0.5f;
							float fXStart		= 0;
							float fYStart		= 0;
							float x3Dist		= (float)((x2-x1) * ((double)fDivision / fXDistFPix));
							float y3Dist		= (float)((y2-y1) * ((double)fDivision / fYDistFPix));
							// Distance mode: the step in value units is converted to pixels. It is
							// doubled until marks are at least 10 pixels apart and there are at
							// most 50, then halved while fewer than 2 would fit. Example: range
							// 0..1000 on 500 pixels with distance 5 gives 2.5 px and 200 marks, so
							// it is doubled to 20 for 10 px and 50 marks.
							float fMultiplier	= (x3Dist == 0 ? fYDistFPix : fXDistFPix)/fDivision;

							// Normalize the size
							while(x3Dist < 10 && y3Dist < 10 || fMultiplier > 50)
							{
								fDivision  *= 2;
								x3Dist		= (float)((x2-x1) * ((double)fDivision / fXDistFPix));
								y3Dist		= (float)((y2-y1) * ((double)fDivision / fYDistFPix));
								fMultiplier = x3Dist != 0 ? fXDistFPix/fDivision : fYDistFPix/fDivision;
							}
							while(fMultiplier < 2 && fDivision != 0)
							{
								fDivision /= 2;
								x3Dist		= (float)((x2-x1) * ((double)fDivision / fXDistFPix));
								y3Dist		= (float)((y2-y1) * ((double)fDivision / fYDistFPix));
								fMultiplier = x3Dist != 0 ? fXDistFPix/fDivision : fYDistFPix/fDivision;
								// Repeated halving can degrade, so infinity aborts the loop with a
								// zero step and no marks are drawn.
								if(fDivision.Equals(float.PositiveInfinity))
								{
									fDivision = 0;
									break;
								}
							}
							if(fDivision != 0 && (x3Dist >= 10 || y3Dist >= 10) && fMultiplier <= 50 && (fMultiplier >= 2 || fDivision == 0))
							{
								float	xSteep					= x3Dist*pDirection.X;
								float	ySteep					= y3Dist*pDirection.Y;

								if(xSteep != 0 || ySteep != 0)
								{
									// Marks are aligned to the zero point of the axes
									if((psub[i].NLabelAlignmentType & PLLA_ZERO) != 0)
									{
										// Zero alignment starts counting from where zero lies in
										// the range. Example: -20..80 gives a ratio of 0.2, so the
										// marks run from fMultiplier*0.2 steps before the zero
										// point.
										if((double)fXMaxVal*fXMinVal <= 0)
											fXZeroRatio		= Math.Abs(fXMinVal/(fXMaxVal-fXMinVal));
										if((double)fYMaxVal*fYMinVal <= 0)
											fYZeroRatio		= Math.Abs(fYMinVal/(fYMaxVal-fYMinVal));
										if(this.pPosition.Y == 0)
										{
											float		fTmp	= (fX2-fX1) * fXZeroRatio;
											if(this.pDirection.X == -1)
												fTmp		= fX2-fX1-fTmp;
											fXStart			= fTmp+fX1;
										}
										else
										{
											fXStart			= x1;
											fXZeroRatio		= this.pDirection.X == 1 ? 0 : 1;
										}
										if(this.pPosition.X == 0)
										{
											float		fTmp	= (fY2-fY1) * fYZeroRatio;
											if(this.pDirection.Y == -1)
												fTmp		= fY2-fY1-fTmp;
											fYStart			= fTmp+fY1;
										}
										else
										{
											fYStart			= y1;
											fYZeroRatio		= this.pDirection.Y == 1 ? 0 : 1;
										}
									}

									// Direction of the marks, turned at the borders of the control
									int directionX		= (x1 == 0 && direction_x != 0) ? 1 : (int)(Math.Sign(psub[i].PDirection.X) * direction_x);
									int endDirectionX	= (x2 == fXMax && direction_x != 0) ? -1 : directionX;
									int directionY		= (y1 == 0 && direction_y != 0) ? 1 : (int)(Math.Sign(psub[i].PDirection.Y) * direction_y);
									int endDirectionY	= (y2 == fYMax && direction_y != 0) ? -1 : directionY;
									float fOffsetX		= endDirectionX == 0 ? psub[i].NSize / 2 * direction_x : 0;
									float fOffsetY		= endDirectionY == 0 ? psub[i].NSize / 2 * direction_y : 0;
									float fMarkWidth	= (float)((endDirectionX == 0 ? (double)(psub[i].NSize / 2) * direction_x : 0) +
										(endDirectionX == 0 ? (double)(psub[i].NSize / 2) * direction_x : psub[i].NSize * endDirectionX));
									float fMarkHeight	= (float)((endDirectionY == 0 ? (double)(psub[i].NSize / 2) * direction_y : 0) +
										(endDirectionY == 0 ? (double)(psub[i].NSize / 2) * direction_y : psub[i].NSize * endDirectionY));

									// Loop over all subdivision marks
									for(int j=0; j < fMultiplier; j++)
									{
										float x3, y3;
										if((psub[i].NLabelAlignmentType & PLLA_MAXIMUM) != 0)
										{
											x3		= (float)((pDirection.X == 1 ? x2 : x1) + (double)j * xSteep);
											y3		= (float)((pDirection.Y == 1 ? y2 : y1) + (double)j * ySteep);
										}
										else if((psub[i].NLabelAlignmentType & PLLA_ZERO) != 0)
										{
											x3		= fXStart + (j - fMultiplier * fXZeroRatio) * xSteep;
											y3		= fYStart + (j - fMultiplier * fYZeroRatio) * ySteep;
										}
										else
										{
											x3		= (float)((pDirection.X == 1 ? x1 : x2) + (double)j * xSteep);
											y3		= (float)((pDirection.Y == 1 ? y1 : y2) + (double)j * ySteep);
										}

										if(psub[i].BGrid)
											e.Graphics.DrawLine(psub[i].PGridPen, direction_x == 0 ? x3 : fX1, direction_y == 0 ? y3 : fY1, direction_x == 0 ? x3 : fX2, direction_y == 0 ? y3 : fY2);

										RectangleF rCoordinates = new RectangleF(x3 - fOffsetX, y3 - fOffsetY, fMarkWidth, fMarkHeight);
										alReturn[i].Add(rCoordinates);
										if(psub[i].NSize != 0)
											e.Graphics.DrawLine(psub[i].PPen, rCoordinates.Left, rCoordinates.Top, rCoordinates.Right, rCoordinates.Bottom);
									}
								}
							}
						}
					}
				}

				return alReturn;
			}

			/// <summary>
			/// Internal function to paint the labels on both or a single axis
			/// </summary>
			/// <param name="alCoordinatesList">
			/// The mark lists returned by PaintSubDivisions
			/// </param>
			/// <param name="e">
			/// A graphics object to paint on
			/// </param>
			/// <param name="pl">
			/// The corresponding drawing space
			/// </param>
			/// <param name="psub">
			/// Reference to the subscription properties
			/// </param>
			/// <param name="x1">
			/// x1 parameter of the line where the subdivisions are plotted on
			/// </param>
			/// <param name="y1">
			/// y1 parameter of the line where the subdivisions are plotted on
			/// </param>
			/// <param name="x2">
			/// x2 parameter of the line where the subdivisions are plotted on
			/// </param>
			/// <param name="y2">
			/// y2 parameter of the line where the subdivisions are plotted on
			/// </param>
			/// <param name="bMarkLabel">
			/// Indicates wether a small mark is drawn under each label
			/// </param>
			private bool PaintLabels(ArrayList[] alCoordinatesList, PaintEventArgs e, PlotLib pl, SubDivisionConfigClass[] psub, float x1, float y1, float x2, float y2, bool bMarkLabel)
			{
				// Check if we can and need to paint something anyway
				if(psub == null || psub.GetLength(0) == 0 || alCoordinatesList == null)
					return true;

				// Performance Fix: Convert them one time only and use that...
				float fY1			= pl.PaintingAreaOrigin.Y;
				float fY2			= (float)(pl.PaintingAreaSize.Y+fY1-1);

				// These bounds add the painting origin to the control size. Labels are rejected
				// only when they pass this extended edge.
				float fAdditionalwidth = (float)(pl.PaintingAreaOrigin.X + pl.Width);
				float fAdditionalheight = (float)(pl.PaintingAreaOrigin.Y + pl.Height);

				float fXMaxVal		= TcXXConverter.ConvertToNumber(this.oFrontiersX[1]);
				float fXMinVal		= TcXXConverter.ConvertToNumber(this.oFrontiersX[0]);
				float fYMaxVal		= this.M_tcYYConverter.ConvertToNumber(this.oFrontiersY[1]);
				float fYMinVal		= this.M_tcYYConverter.ConvertToNumber(this.oFrontiersY[0]);

				// Calculate to use the lines on the outside
				float	direction_y	= Math.Sign(x1 - x2);

				// Loop over all defined subdivisions
				for(int i=0; i < psub.GetLength(0); i++)
				{
					ArrayList alMarks = alCoordinatesList[i];

					// Abort if it's wished so...
					if(psub[i].NTypeOfLabel == 0)
						continue;

					if(psub[i].FDivision != 0)
					{
						// The Y label rounding step uses this value range per division, so despite
						// the name it is in value units, not pixels.
						float	fPixelsPerDivision		= (direction_y == 0 ? (fYMaxVal-fYMinVal)/psub[i].FDivision : (fXMaxVal - fXMinVal)/psub[i].FDivision);
						bool	bFirstLoop				= false;
						PointF	oOldPoint				= new PointF(0, 0);
						bool	bDrewSomething			= false;
						foreach(RectangleF pTmp in alMarks)
						{
							if(psub[i].SfLabelFormat != null && psub[i].FLabelFont != null && psub[i].BLabelColor != null)
							{
								float		rx				= pTmp.Right;
								float		by				= pTmp.Bottom;
								string		sTmp;
								float		fLabelY;

								// Convert the translated point to virtual reality to display the value
								// which is depicted by the point
								if(direction_y != 0)
								{
									// Label text comes from mapping the mark's screen position
									// back to a value. It therefore reflects the current
									// frontiers, including rounding from the float pixel grid.
									float xTmp = RealToVirtual(new PointF(rx, by), pl).X;
									sTmp = (psub[i].NLabelAlignmentType & PLLA_ROUNDED) == 0 ? TcXXConverter.ConvertFromFloatToString(xTmp) : TcXXConverter.ConvertFromFloatToString(PlotLibRounder(xTmp, (fXMaxVal - fXMinVal) / alMarks.Count));
									// Measure its size
									SizeF TmpSize = e.Graphics.MeasureString(sTmp, psub[i].FLabelFont);
									// Write the label above the mark if the axis points upwards and there is space
									// or if it doesn't fit below the mark
									bool bOrientationOver = (psub[i].PDirection.Y > 0 && pTmp.Bottom-TmpSize.Height >= 0) || pTmp.Bottom+TmpSize.Height > fAdditionalheight;
									if((psub[i].NLabelAlignmentType & PLLA_ALWAYSOVER) != 0)
										bOrientationOver = true;
									else if((psub[i].NLabelAlignmentType & PLLA_ALWAYSUNDER) != 0)
										bOrientationOver = false;
									fLabelY = bOrientationOver ? by - TmpSize.Height : by + 1;
								}
								else
								{
									float yTmp = RealToVirtual(new PointF(rx, by), pl).Y;
									sTmp = (psub[i].NLabelAlignmentType & PLLA_ROUNDED) == 0 ? M_tcYYConverter.ConvertFromFloatToString(yTmp) : M_tcYYConverter.ConvertFromFloatToString(PlotLibRounder(yTmp, fPixelsPerDivision));
									// Measure its size
									SizeF TmpSize = e.Graphics.MeasureString(sTmp, psub[i].FLabelFont);
									// Write the label left of the mark if the axis points to the right and there is space
									// or if it doesn't fit right of the mark
									bool bOrientationLeft = (psub[i].PDirection.X > 0 && rx-TmpSize.Width >= 0) || rx+TmpSize.Width > fAdditionalwidth;
									if((psub[i].NLabelAlignmentType & PLLA_ALWAYSLEFT) != 0)
										bOrientationLeft = true;
									else if((psub[i].NLabelAlignmentType & PLLA_ALWAYSRIGHT) != 0)
										bOrientationLeft = false;

									if(bOrientationLeft) {
										rx = Math.Max(TmpSize.Width/2, rx - TmpSize.Width/2);
										// Labels are centred vertically on the mark, and flipped
										// above it near the bottom of the painting area.
										fLabelY = by - (float)(TmpSize.Height/2.0*((by-TmpSize.Height/2.0 > fY2) ? -1 : 1));
									}
									else {
										rx = rx + TmpSize.Width/2;
										fLabelY = by - (float)(TmpSize.Height/2.0*((by-TmpSize.Height/2.0 > fY2) ? -1 : 1));
									}
								}

								if(!bFirstLoop)
								{
									oOldPoint = new PointF(rx, fLabelY);
									bFirstLoop = true;
								}
								SizeF LabelSize = e.Graphics.MeasureString(sTmp, psub[i].FLabelFont, oOldPoint, psub[i].SfLabelFormat);
								RectangleF dTmpRect = new RectangleF(oOldPoint.X,oOldPoint.Y,LabelSize.Width,LabelSize.Height);

								RectangleF newRectTmp = new RectangleF(rx-LabelSize.Width/2,fLabelY,LabelSize.Width,LabelSize.Height);
								// A label is skipped when it overlaps the last drawn label, so
								// dense axes thin out their labels instead of overprinting. The
								// first label is compared only to itself, which is why
								// bDrewSomething gates this.
								bool doubleIntersection = dTmpRect.IntersectsWith(newRectTmp)&bDrewSomething;

								// Only draw labels inside the control which don't overlap the last one
								if(((rx+LabelSize.Width) > fAdditionalwidth || rx < LabelSize.Width/2 ||
									(fLabelY+LabelSize.Height) > fAdditionalheight || fLabelY-2 < 0
									|| doubleIntersection) == false)
								{
									if(bMarkLabel)
										e.Graphics.DrawLine(psub[i].PPen, pTmp.Left, pTmp.Bottom, pTmp.Right, pTmp.Bottom+2);
									bDrewSomething = true;
									oOldPoint = new PointF(rx, fLabelY);
									e.Graphics.DrawString(sTmp, psub[i].FLabelFont, psub[i].BLabelColor, newRectTmp, psub[i].SfLabelFormat);
								}
							}
						}
					}
					else if(psub[i].FDistance != 0)
					{
						float fDivision		= psub[i].FDistance;
						float fXDistFPix	= fXMaxVal-fXMinVal;
						float fYDistFPix	= fYMaxVal-fYMinVal;
						// A zero span gives zero pixels instead of dividing. The break below
						// avoids an endless doubling when both spans are zero.
						float x3Dist		= fXDistFPix == 0 ? 0 : (float)((x2-x1) * ((double)fDivision / fXDistFPix));
						float y3Dist		= fYDistFPix == 0 ? 0 : (float)((y2-y1) * ((double)fDivision / fYDistFPix));
						float fMultiplier	= (x3Dist == 0 ? fYDistFPix : fXDistFPix)/fDivision;

						// Normalize the size
						while(x3Dist < 10 && y3Dist < 10 || fMultiplier > 50)
						{
							fDivision  *= 2;
							x3Dist		= fXDistFPix == 0 ? 0 : (float)((x2-x1) * ((double)fDivision / fXDistFPix));
							y3Dist		= fYDistFPix == 0 ? 0 : (float)((y2-y1) * ((double)fDivision / fYDistFPix));
							fMultiplier = (x3Dist == 0 ? fYDistFPix : fXDistFPix)/fDivision;
							if(fYDistFPix == 0 && fXDistFPix == 0)
								break;
						}
						while(fMultiplier < 2 && fDivision != 0)
						{
							fDivision /= 2;
							x3Dist		= (float)((x2-x1) * ((double)fDivision / fXDistFPix));
							y3Dist		= (float)((y2-y1) * ((double)fDivision / fYDistFPix));
							fMultiplier = x3Dist != 0 ? fXDistFPix/fDivision : fYDistFPix/fDivision;
							if(fDivision.Equals(float.PositiveInfinity))
							{
								fDivision = 0;
								break;
							}
						}
						if(fDivision != 0 && (x3Dist >= 10 || y3Dist >= 10) && fMultiplier <= 50 && (fMultiplier >= 2 || fDivision==0))
						{
							bool	bFirstLoop				= false;
							PointF	oOldPoint				= new PointF(0, 0);
							bool	bDrewSomething			= false;

							foreach(RectangleF pTmp in alMarks)
							{
								if(psub[i].SfLabelFormat != null && psub[i].FLabelFont != null && psub[i].BLabelColor != null)
								{
									float		rx				= pTmp.Right;
									float		by				= pTmp.Bottom;
									string		sTmp;
									float		fLabelY;

									if(direction_y != 0)
									{
										float xTmp	= RealToVirtual(new PointF(rx, by), pl).X;
										sTmp		= (psub[i].NLabelAlignmentType & PLLA_ROUNDED) == 0 ? 
											TcXXConverter.ConvertFromFloatToString(xTmp) : 
											TcXXConverter.ConvertFromFloatToString(PlotLibRounder(xTmp, fDivision));
										SizeF TmpSize = e.Graphics.MeasureString(sTmp, psub[i].FLabelFont);
										bool bOrientationOver = (psub[i].PDirection.Y > 0 && pTmp.Bottom-TmpSize.Height >= 0) || pTmp.Bottom+TmpSize.Height > fAdditionalheight;
										if((psub[i].NLabelAlignmentType & PLLA_ALWAYSOVER) != 0)
											bOrientationOver = true;
										else if((psub[i].NLabelAlignmentType & PLLA_ALWAYSUNDER) != 0)
											bOrientationOver = false;
										fLabelY = bOrientationOver ? by - TmpSize.Height : by + 1;
									}
									else
									{
										float yTmp	= RealToVirtual(new PointF(rx, by), pl).Y;
										sTmp		= (psub[i].NLabelAlignmentType & PLLA_ROUNDED) == 0 ?
											M_tcYYConverter.ConvertFromFloatToString(yTmp) :
											M_tcYYConverter.ConvertFromFloatToString(PlotLibRounder(yTmp, fDivision));
										SizeF TmpSize = e.Graphics.MeasureString(sTmp, psub[i].FLabelFont);
										bool bOrientationLeft = (psub[i].PDirection.X > 0 && rx-TmpSize.Width >= 0) || rx+TmpSize.Width > fAdditionalwidth;
										if((psub[i].NLabelAlignmentType & PLLA_ALWAYSLEFT) != 0)
											bOrientationLeft = true;
										else if((psub[i].NLabelAlignmentType & PLLA_ALWAYSRIGHT) != 0)
											bOrientationLeft = false;

										if(bOrientationLeft) {
											rx = Math.Max(TmpSize.Width/2, rx - TmpSize.Width/2);
											fLabelY = by - (float)(TmpSize.Height/2.0*((by-TmpSize.Height/2.0 > fY2) ? -1 : 1));
										}
										else {
											rx = rx + TmpSize.Width/2;
											fLabelY = by - (float)(TmpSize.Height/2.0*((by-TmpSize.Height/2.0 > fY2) ? -1 : 1));
										}
									}

									if(!bFirstLoop)
									{
										oOldPoint = new PointF(rx, fLabelY);
										bFirstLoop = true;
									}

									SizeF LabelSize = e.Graphics.MeasureString(sTmp, psub[i].FLabelFont, oOldPoint, psub[i].SfLabelFormat);
									RectangleF dTmpRect = new RectangleF(oOldPoint.X,oOldPoint.Y,LabelSize.Width,LabelSize.Height);

									RectangleF newRectTmp = new RectangleF(rx-LabelSize.Width/2,fLabelY,LabelSize.Width,LabelSize.Height);
									bool doubleIntersection = dTmpRect.IntersectsWith(newRectTmp)&bDrewSomething;

									if(((rx+LabelSize.Width) > fAdditionalwidth || rx < LabelSize.Width/2 ||
										(fLabelY+LabelSize.Height) > fAdditionalheight || fLabelY-2 < 0
										|| doubleIntersection) == false)
									{
										if(bMarkLabel)
											e.Graphics.DrawLine(psub[i].PPen, pTmp.Left, pTmp.Bottom, pTmp.Right, pTmp.Bottom+2);
										bDrewSomething = true;
										oOldPoint = new PointF(rx, fLabelY);
										e.Graphics.DrawString(sTmp, psub[i].FLabelFont, psub[i].BLabelColor, newRectTmp, psub[i].SfLabelFormat);
									}
								}
							}
						}
					}
				}

				return true;
			}
			#endregion
		}
		#endregion

		#region Graph Class
		/// <summary>
		/// A Graph class to plot graphs. Currently defines methods to draw lines, curves and dots.
		/// </summary>
		public class Graph : IGraphInterface, System.IDisposable
		{
			/// <summary>
			/// Buffer object containing axis configuration
			/// </summary>
			protected AxisSystem		aAxisSystem;
			/// <summary>
			/// Buffer object, pointing to the last graph configuration object containing values
			/// for all shape properties.
			/// </summary>
			protected GraphTypeConfigClass pConfig;
			/// <summary>
			///  Array containing all values to be depicted on the x-axis.
			/// </summary>
			protected object[][]		pXData;
			/// <summary>
			/// Array containing all values to be depicted on the y-axis.
			/// </summary>
			protected object[][]		pYData;
			/// <summary>
			/// Buffer containing the maximum and minimum values on x-axis direction.
			/// </summary>
			protected object[]			pMax, pMin;
			/// <summary>
			/// a basic ring variable to limit cycles on the x-axis.
			/// </summary>
			protected long				nRing;
			/// <summary>
			/// Flag, wether this graph and those graphs, whose representational lattitude overlapps
			/// with the representational lattitude of this graph have to be redrawn.
			/// </summary>
			protected bool				bInvalidate;
			/// <summary>
			/// Wether this graph should be visible, regardless of any other parameters like viewport.
			/// </summary>
			protected bool				bVisible;

			/// <summary>
			/// Initializes an graph to be drawn on a given axis, with a given default shape configuration.
			/// </summary>
			/// <param name="aAxisSystem">
			/// The axis this graph is to be drawn on.
			/// </param>
			/// <param name="pConfig">
			/// The shape configuration object to use for drawing.
			/// </param>
			public Graph(AxisSystem aAxisSystem, GraphTypeConfigClass pConfig)
			{
				bVisible				= true;
				this.pConfig			= pConfig;
				this.aAxisSystem		= aAxisSystem;
				// Is not reset when filling data and must be initialized once for safety reasons
				this.bInvalidate	= true;
				pMin				= new object[2];
				pMax				= new object[2];
			}

			/// <summary>
			/// Show this graph?
			/// </summary>
			public bool Visible
			{
				get
				{
					return this.bVisible;
				}
				set
				{
					this.bVisible = value;
				}
			}

			/// <summary>
			/// Returns the Axis system which is attached to this graph object
			/// </summary>
			/// <returns>
			/// A reference to the AxisSystem which is attached to this graph object
			/// </returns>
			public AxisSystem GetAxis()
			{
				return this.aAxisSystem;
			}

			/// <summary>
			/// Retrieves the configuration object from this  Graph instance.
			/// </summary>
			/// <returns>
			/// A reference to the configuration object of this Graph object
			/// </returns>
			public GraphTypeConfigClass GetConfig()
			{
				return this.pConfig;
			}
			/// <summary>
			/// Releases the graph.
			/// </summary>
			public virtual void Dispose()
			{
			}
			/// <summary>
			/// Changes the size of the drawn area accoring to the given multiplier
			/// </summary>
			/// <param name="factor"></param>
			public void Resize(PointF factor)
			{
			}

			/// <summary>
			/// Paints the graph
			/// </summary>
			/// <param name="e">
			/// Graphics context
			/// </param>
			/// <param name="pb">
			/// Drawing space where this diagram should be displayed in
			/// </param>
			/// <returns>
			/// A boolean indicating wether painting succeeded from the object's point of view.
			/// </returns>
			public virtual bool Paint(PaintEventArgs e, PlotLib pb)
			{
				// The base graph draws nothing. It only reports whether a redraw was pending and
				// clears the flag.
				if(!this.bVisible || !this.bInvalidate || pConfig.NLabeled == 0)
					return false;

				this.bInvalidate = false;
				return true;
			}

			/// <summary>
			/// Attaches an axis system to the Graph, so that the x and y values can be converted
			/// to real, virtual or to screen coordinates
			/// </summary>
			/// <returns>
			/// IAxisSystemInterface
			/// </returns>
			public IAxisSystemInterface GetAxisSystem()
			{
				return this.aAxisSystem;
			}

			#region Change data

			/// <summary>
			/// Change values to be plotted
			/// </summary>
			/// <param name="pX">
			/// An array containing all x-values to be plotted
			/// </param>
			/// <param name="pY">
			/// An array containing all y-values to be plotted
			/// </param>
			/// <returns>
			/// A boolean indicating wether this operation was successful.
			/// </returns>
			public virtual bool FillData(object[][] pX, object[][] pY)
			{
				this.pXData = pX;
				this.pYData = pY;

				// Empty first series abort before any min/max is reported, leaving earlier values
				// in pMin/pMax.
				if(pXData[0].Length == 0 || pYData[0].Length == 0)
					return false;

				pMax[0]				= pXData[0][0];
				pMin[0]				= pXData[0][0];
				pMax[1]				= pYData[0][0];
				pMin[1]				= pYData[0][0];

				for(int h=0; h < Math.Max(pXData.GetLength(0), pYData.GetLength(0)); h++)
				{
					for(int i=0; i < Math.Max((h < pXData.GetLength(0) ? pXData[h].GetLength(0) : pYData[h].GetLength(0)),
						(h < pYData.GetLength(0) ? pYData[h].GetLength(0) : pXData[h].GetLength(0))); i++)
					{
						// Maximum and minimum values for full treatment of the graph
						if(h < pXData.GetLength(0) && i < pXData[h].GetLength(0))
						{
							pMin[0]			= ((IConvertible)this.aAxisSystem.TcXXConverter.ConvertToNumber(pXData[h][i])).ToDouble(null) < ((IConvertible)this.aAxisSystem.TcXXConverter.ConvertToNumber(pMin[0])).ToDouble(null) ? pXData[h][i] : pMin[0];
							pMax[0]			= ((IConvertible)this.aAxisSystem.TcXXConverter.ConvertToNumber(pXData[h][i])).ToDouble(null) > ((IConvertible)this.aAxisSystem.TcXXConverter.ConvertToNumber(pMax[0])).ToDouble(null) ? pXData[h][i] : pMax[0];
						}
						if(h < pYData.GetLength(0) && i < pYData[h].GetLength(0))
						{
							pMin[1]			= ((IConvertible)aAxisSystem.M_tcYYConverter.ConvertToNumber(pYData[h][i])).ToDouble(null) < ((IConvertible)aAxisSystem.M_tcYYConverter.ConvertToNumber(pMin[1])).ToDouble(null) ? pYData[h][i] : pMin[1];
							pMax[1]			= ((IConvertible)aAxisSystem.M_tcYYConverter.ConvertToNumber(pYData[h][i])).ToDouble(null) > ((IConvertible)aAxisSystem.M_tcYYConverter.ConvertToNumber(pMax[1])).ToDouble(null) ? pYData[h][i] : pMax[1];
						}
					}
				}
				this.bInvalidate		= true;
				// Notify the axis of a change in the global maxima / minima
				if(this.aAxisSystem != null)
					this.aAxisSystem.ReportNewMaxMin(pMin, pMax);

				return true;
			}
			#endregion

			#region Change configuration
			/// <summary>
			/// Add one more point to the end of the array of points to be drawn.
			/// Only marks the graph to be redrawn.
			/// </summary>
			/// <param name="pX">
			/// A marker on the x-axis where to append this point
			/// </param>
			/// <param name="pY">
			/// A marker on the y-axis where to append this point
			/// </param>
			/// <returns>
			/// A boolean indicating wether this operation was successful.
			/// </returns>
			public virtual bool AddSingleDataPoint(object[] pX, object[] pY)
			{
				this.bInvalidate = true;
				return true;				
			}

			/// <summary>
			/// Update the properties of the graph
			/// </summary>
			/// <param name="tempPConfig">
			/// The new configuration
			/// </param>
			/// <returns>
			/// A boolean indicating wether this operation was successful
			/// </returns>
			public virtual bool EditProperties(GraphTypeConfigClass tempPConfig)
			{
				this.bInvalidate = true;
				this.pConfig = tempPConfig;
				return true;
			}

			/// <summary>
			/// Retrieves the configuration object from this  Graph instance.
			/// </summary>
			/// <returns>
			/// A reference to the configuration object of this Graph object
			/// </returns>
			public GraphTypeConfigClass GetProperties()
			{
				return this.pConfig;
			}

			/// <summary>
			/// Load last valid configuration.
			/// </summary>
			public void RestoreConfig()
			{
				// Only a repaint is needed.
				this.bInvalidate				= true;
			}

			#endregion
		}
		#endregion

		#region LineGraph Class
		/// <summary>
		/// A graph object, to draw simple lines, curves or dots on graph spaces.
		/// </summary>
		public class LineGraph : Graph, ILineGraphInterface
		{
			/// <summary>
			/// The break points coordinates.
			/// </summary>
			private PointF[][]			pPoints;
			private PointF[][]			pRealPoints;

			/// <summary>
			/// temporary store location for regions
			/// </summary>
			private ArrayList				alNormal = new ArrayList();
			private ArrayList				alMaxWarning = new ArrayList();
			private ArrayList				alMinWarning = new ArrayList();
			private RectangleF			rClipRectMax;
			private RectangleF			rClipRectMin;
			private RectangleF			rClipRectNormal;
			private Rectangle			rClipView;

			/// <summary>
			/// Constructor for initialization of this object.
			/// </summary>
			/// <param name="aAxisSystem">
			/// The axis system which should be attached to this graph object
			/// </param>
			/// <param name="pConfig">
			/// Graph configuration
			/// </param>
			public LineGraph(AxisSystem aAxisSystem, GraphTypeConfigClass pConfig) : base(aAxisSystem, pConfig)
			{
				this.pXData			= new object[1][];
				this.pXData[0]		= null;					// Only one x-value array is used
				this.pYData			= null;
				// Subscribes to viewport changes so screen points are recomputed whenever the axis
				// frontiers move. Dispose must remove it, or the axis keeps this graph alive.
				this.aAxisSystem.ViewPortChanged += new PlotLib.AxisSystem.ViewPortChangedEventHandler(RecalculateVirtualPoints);
			}
			/// <summary>
			/// Disposes the Line Graph handle.
			/// </summary>
			public override void Dispose()
			{
				aAxisSystem.ViewPortChanged -= new PlotLib.AxisSystem.ViewPortChangedEventHandler(RecalculateVirtualPoints);
				alNormal.Clear();
				alMaxWarning.Clear();
				alMinWarning.Clear();
			}

			/// <summary>
			/// Deliver x and y points to be plotted. Generates a clipping region from this information.
			/// </summary>
			/// <param name="pX">
			/// The x points, may contain only one array.
			/// </param>
			/// <param name="pY">
			/// The y points, may have more than one array to plot more than one graph simultaniously.
			/// </param>
			/// <param name="pb">
			/// The Plotlib object where this graph instance will be drawn on.
			/// </param>
			/// <returns>
			/// A boolean to indicate the success of this operation
			/// </returns>
			public virtual bool FillData(object[] pX, object[][] pY, PlotLib pb)
			{
				this.pXData[0]			= pX;
				this.pYData				= pY;
				pMax[0]					= null;
				pMax[1]					= null;
				pMin[0]					= null;
				pMin[1]					= null;
				float fMinX				= 0, fMinY = 0, fMaxX = 0, fMaxY = 0;

				// Convert user units to internal ones
				float fWarningH			= this.aAxisSystem.M_tcYYConverter.ConvertToNumber(pConfig.OMaximumWarning);
				float fWarningL			= this.aAxisSystem.M_tcYYConverter.ConvertToNumber(pConfig.OMinimumWarning);
				this.alNormal.Clear();
				this.alMaxWarning.Clear();
				this.alMinWarning.Clear();
				this.pPoints			= new PointF[this.pYData.GetLength(0)][];
				this.pRealPoints		= new PointF[this.pYData.GetLength(0)][];

				for(int h=this.pYData.GetLength(0), k=0; k < h && this.pYData[k] != null && this.pXData[0] != null; k++)
				{
					alNormal.Add(new ArrayList());
					alMaxWarning.Add(new ArrayList());
					alMinWarning.Add(new ArrayList());

					pPoints[k]			= new PointF[Math.Min(this.pYData[k].GetLength(0), this.pXData[0].GetLength(0))];
					pRealPoints[k]		= new PointF[Math.Min(this.pYData[k].GetLength(0), this.pXData[0].GetLength(0))];

					int i				= Math.Min(this.pYData[k].GetLength(0), this.pXData[0].GetLength(0));
					// Calculate maximum and minimum value for the x-axis:
					// If we don't have a maximum and minimum yet, initialize them with the first values
					if(this.pXData[0] != null && this.pXData[0].Length > 0)
					{
						if(pMax[0] == null)
						{
							pMax[0]		= this.pXData[0][0];
							fMaxX		= aAxisSystem.TcXXConverter.ConvertToNumber(pMax[0]);
						}
						if(this.pMin[0] == null && pXData[0] != null)
						{
							this.pMin[0]= this.pXData[0][0];
							this.nRing	= 0;
							fMinX		= aAxisSystem.TcXXConverter.ConvertToNumber(pMin[0]);
						}
					}
					// Calculate minimum and maximum for the y-axis
					if(this.pYData[k] != null && this.pYData[k].Length > 0)
					{
						if(pMax[1] == null)
						{
							pMax[1]		= this.pYData[k][0];
							fMaxY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pMax[1]);
						}
						if(this.pMin[1] == null)
						{
							this.pMin[1]= this.pYData[k][0];
							fMinY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pMin[1]);
						}
					}

					// Variable to indicate an area (warning/normal)
					int	nLastArea   = -1;
					int nLength = i;
					for(int j=0; j < nLength; j++)
					{
						// Transform all points on the x and y axis
						float fX		= aAxisSystem.TcXXConverter.ConvertToNumber(pXData[0][(j+nRing)%i]);
						float fY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pYData[k][(j+nRing)%i]);

						pPoints[k][j].X = fX;
						pPoints[k][j].Y = fY;
						pRealPoints[k][j] = aAxisSystem.VirtualToReal(pPoints[k][j], pb);

						// Each point is sorted into the normal, above-maximum or below-minimum
						// band. Index pairs are pushed at every band change so the painters can
						// draw runs between a start and an end index.
						nLastArea		= AddPointToColoredRegion(pPoints[k][j].Y, fWarningH, fWarningL, k, j, nLastArea);

						// Calculate new minimum and maximum points of this graph - needed to be sure to see the
						// complete graph
						if(k < pXData.GetLength(0) && j < pXData[k].GetLength(0))
						{
							if(fX < fMinX)
							{
								this.pMin[0]= pXData[k][j];
								this.nRing	= j;
								fMinX		= aAxisSystem.TcXXConverter.ConvertToNumber(pMin[0]);
							}
							else if(fX > fMaxX)
							{
								pMax[0]		= this.pXData[k][j];
								fMaxX		= aAxisSystem.TcXXConverter.ConvertToNumber(pMax[0]);
							}
						}
						if(k < pYData.GetLength(0) && j < pYData[k].GetLength(0))
						{
							if(fY < fMinY)
							{
								pMin[1]		= this.pYData[k][j];
								fMinY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pMin[1]);
							}
							else if(fY > fMaxY)
							{
								pMax[1]		= pYData[k][j];
								fMaxY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pMax[1]);
							}
						}
					}
					// This closes the run that is still open at the last point. Without it the
					// final segment of every band would have an unpaired start index and would not
					// be drawn.
					AddLastPointToColoredRegion(nLength, nLastArea,k);
				}

				this.bInvalidate		= true;
				// return to calculation of boundaries
				if(this.aAxisSystem != null)
					this.aAxisSystem.ReportNewMaxMin(pMin, pMax);

				// Calculate new clip region
				CalculateClipRegion(pb);
				return true;
			}
			/// <summary>
			/// Deliver x and y points to be plotted. Generates a clipping region from this information.
			/// </summary>
			/// <param name="pX">
			/// The x points, one array for every y array.
			/// </param>
			/// <param name="pY">
			/// The y points, may have more than one array to plot more than one graph simultaniously.
			/// </param>
			/// <param name="pb">
			/// The Plotlib object where this graph instance will be drawn on.
			/// </param>
			/// <returns>
			/// A boolean to indicate the success of this operation
			/// </returns>
			public virtual bool FillData(object[][] pX, object[][] pY, PlotLib pb)
			{

				this.pXData			= pX;
				this.pYData			= pY;
				pMax[0]				= null;
				pMax[1]				= null;
				pMin[0]				= null;
				pMin[1]				= null;

				float fMinX				= 0, fMinY = 0, fMaxX = 0, fMaxY = 0;

				float fWarningH			= this.aAxisSystem.M_tcYYConverter.ConvertToNumber(pConfig.OMaximumWarning);
				float fWarningL			= this.aAxisSystem.M_tcYYConverter.ConvertToNumber(pConfig.OMinimumWarning);
				this.alNormal.Clear();
				this.alMaxWarning.Clear();
				this.alMinWarning.Clear();
				this.pPoints			= new PointF[this.pYData.GetLength(0)][];
				this.pRealPoints		= new PointF[this.pYData.GetLength(0)][];

				for(int h=this.pYData.GetLength(0), k=0; k < h && this.pYData[k] != null && this.pXData[0] != null; k++)
				{
					alNormal.Add(new ArrayList());
					alMaxWarning.Add(new ArrayList());
					alMinWarning.Add(new ArrayList());

					pPoints[k]			= new PointF[Math.Min(this.pYData[k].GetLength(0), this.pXData[k].GetLength(0))];
					pRealPoints[k]		= new PointF[Math.Min(this.pYData[k].GetLength(0), this.pXData[k].GetLength(0))];

					int i				= Math.Min(this.pYData[k].GetLength(0), this.pXData[k].GetLength(0));
					// Calculate minimum and maximum for the x-axis
					if(this.pXData[0] != null && this.pXData[0].Length > 0)
					{
						if(pMax[0] == null)
						{
							this.pMax[0]= this.pXData[0][0];
							fMaxX		= aAxisSystem.TcXXConverter.ConvertToNumber(pMax[0]);
						}
						if(this.pMin[0] == null && this.pXData[0] != null)
						{
							this.pMin[0]= this.pXData[0][0];
							this.nRing  = 0;
							fMinX		= aAxisSystem.TcXXConverter.ConvertToNumber(pMin[0]);
						}
					}
					// Calculate minimum and maximum for the y-axis
					if(this.pYData[k] != null && this.pYData[k].Length > 0)
					{
						if(pMax[1] == null)
						{
							pMax[1]		= this.pYData[k][0];
							fMaxY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pMax[1]);
						}
						if(this.pMin[1] == null)
						{
							this.pMin[1]= this.pYData[k][0];
							fMinY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pMin[1]);
						}
					}

					// Variable to indicate an area (warning/normal)
					int	nLastArea   = -1;
					int nLength = i;
					for(int j=0; j < nLength; j++)
					{
						// Transform all points on the x and y axis
						float fX		= aAxisSystem.TcXXConverter.ConvertToNumber(pXData[k][(j+nRing)%i]);
						float fY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pYData[k][(j+nRing)%i]);

						pPoints[k][j].X = fX;
						pPoints[k][j].Y = fY;
						pRealPoints[k][j] = aAxisSystem.VirtualToReal(pPoints[k][j], pb);

						nLastArea		= AddPointToColoredRegion(pPoints[k][j].Y, fWarningH, fWarningL, k, j, nLastArea);

						// Calculate new minimum and maximum points of this graph - needed to be sure to see the
						// complete graph
						if(k < pXData.GetLength(0) && j < pXData[k].GetLength(0))
						{
							if(fX < fMinX)
							{
								this.pMin[0]= pXData[k][j];
								this.nRing	= j;
								fMinX		= aAxisSystem.TcXXConverter.ConvertToNumber(pMin[0]);
							}
							else if(fX > fMaxX)
							{
								pMax[0]		= pXData[k][j];
								fMaxX		= aAxisSystem.TcXXConverter.ConvertToNumber(pMax[0]);
							}
						}
						if(k < pYData.GetLength(0) && j < pYData[k].GetLength(0))
						{
							if(fY < fMinY)
							{
								pMin[1]		= pYData[k][j];
								fMinY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pMin[1]);
							}
							else if(fY > fMaxY)
							{
								pMax[1]		= pYData[k][j];
								fMaxY		= aAxisSystem.M_tcYYConverter.ConvertToNumber(pMax[1]);
							}
						}
					}
					AddLastPointToColoredRegion(nLength, nLastArea,k);
				}

				this.bInvalidate		= true;
				// return to calculation of boundaries
				if(this.aAxisSystem != null)
					this.aAxisSystem.ReportNewMaxMin(pMin, pMax);

				// Calculate new clip region
				CalculateClipRegion(pb);
				return true;
			}

			/// <summary>
			/// Recalculate actual positions of points on real, screen or paper coordinates
			/// after a change of the viewport of the attached axis system.
			/// </summary>
			/// <param name="pl"></param>
			public virtual void RecalculateVirtualPoints(PlotLib pl)
			{
				if(pPoints == null)
					return;

				int			nAXs	= pPoints.Length;
				float		fWarningH	= (this.aAxisSystem.M_tcYYConverter.ConvertToNumber(pConfig.OMaximumWarning));
				float		fWarningL	= (this.aAxisSystem.M_tcYYConverter.ConvertToNumber(pConfig.OMinimumWarning));
				this.alNormal.Clear();
				this.alMaxWarning.Clear();
				this.alMinWarning.Clear();

				// Only screen coordinates are recomputed; the value points are kept.
				for(int h=nAXs, k=0; k < h; k++)
				{
					if(this.pPoints[k] == null)
						continue;

					int			nLength	= pPoints[k].Length;
					int			nLastArea	= -1;
					alNormal.Add(new ArrayList());
					alMaxWarning.Add(new ArrayList());
					alMinWarning.Add(new ArrayList());
					// Calculate new vitual points
					for(int i=0; i < nLength; i++)
					{
						this.pRealPoints[k][i]	= aAxisSystem.VirtualToReal(pPoints[k][i], pl);
						nLastArea				= AddPointToColoredRegion(pPoints[k][i].Y, fWarningH, fWarningL, k, i, nLastArea);
					}
					AddLastPointToColoredRegion(nLength, nLastArea,k);
				}

				CalculateClipRegion(pl);
			}

			/// <summary>
			/// Add a new point to this graph at the current ring position.
			/// Use this method to inform the graph, that new data actually appeared since
			/// this event does not come automatically.
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public virtual bool AddSingleDataPoint(object x, object[] y)
			{
				// The single-point path writes into the ring at nRing and then advances it,
				// wrapping to 0 at the end of the X array. Once the ring index falls outside
				// either array it is reset to 0 without storing the point.
				if(nRing < pXData[0].GetLength(0) && nRing < pYData[0].GetLength(0))
				{
					pXData[0][nRing] = x;
					// max min
					if(((IConvertible)aAxisSystem.TcXXConverter.ConvertToNumber(pXData[0][nRing])).ToDouble(null) > ((IConvertible)aAxisSystem.TcXXConverter.ConvertToNumber(pMax[0])).ToDouble(null))
						pMax[0] = pXData[0][nRing];
					else
					{
						if(((IConvertible)aAxisSystem.TcXXConverter.ConvertToNumber(pXData[0][nRing])).ToDouble(null) < ((IConvertible)aAxisSystem.TcXXConverter.ConvertToNumber(pMin[0])).ToDouble(null))
							pMin[0] = pXData[0][nRing];
					}
					for(int i=0; i < pYData.GetLength(0); i++)
					{
						// invalidate point buffer
						pPoints[i]			= null;

						// set data
						pYData[i][nRing]	= y[i];
						// max min
						if(((IConvertible)aAxisSystem.M_tcYYConverter.ConvertToNumber(pYData[i][nRing])).ToDouble(null) > ((IConvertible)aAxisSystem.M_tcYYConverter.ConvertToNumber(pMax[1])).ToDouble(null))
							pMax[1] = pYData[i][nRing];
						else
						{
							if(((IConvertible)aAxisSystem.M_tcYYConverter.ConvertToNumber(pYData[i][nRing])).ToDouble(null) < ((IConvertible)aAxisSystem.M_tcYYConverter.ConvertToNumber(pMin[1])).ToDouble(null))
								pMin[1] = pYData[i][nRing];
						}
					}

					// The write position advances and wraps. With 100 samples, position 99 goes to
					// 0, so the oldest sample is overwritten next.
					this.nRing		= this.nRing+1 < pXData[0].GetLength(0) ? this.nRing+1 : 0;
				}
				else
					this.nRing		= 0;
				return true;
			}
			#region Coloring
			/// <summary>
			/// Adds a point to a colored region for Area- and Border Coloring. This point was 
			/// visited at iteration nIndex, to determine, which Graph (nOuterIndex) to be
			/// involved to gain real coordinates.
			/// Return the type of the last point within the region.
			/// </summary>
			/// <param name="yValue"></param>
			/// <param name="fMaxWarning"></param>
			/// <param name="fMinWarning"></param>
			/// <param name="nOuterIndex"></param>
			/// <param name="nIndex"></param>
			/// <param name="nLastArea"></param>
			private int AddPointToColoredRegion(float yValue, float fMaxWarning, float fMinWarning, int nOuterIndex, int nIndex, int nLastArea)
			{
				// Each band list is read in pairs (start, end). A transition stores the end index
				// of the old band and the start index of the new one, which is the previous point,
				// so the connecting segment is drawn in both colours and then clipped by region.
				if(pConfig.BActivateMaxWarning &&
					((IConvertible)(yValue)).ToDouble(null) > ((IConvertible)(fMaxWarning)).ToDouble(null))
				{
					// switch to maximum warning region
					switch(nLastArea)
					{
						case 0:
						((ArrayList)alNormal[nOuterIndex]).Add(nIndex);
						((ArrayList)alMaxWarning[nOuterIndex]).Add(nIndex != 0 ? (nIndex - 1) : 0);
						break;
						case 1:
						break;
						// A direct jump from the minimum band to the maximum band skips the normal
						// band. A zero-length normal pair (nIndex-1, nIndex) keeps the pairs in
						// alNormal aligned.
						case 2:
						((ArrayList)alNormal[nOuterIndex]).Add(nIndex-1);
						((ArrayList)alNormal[nOuterIndex]).Add(nIndex);
						((ArrayList)alMinWarning[nOuterIndex]).Add(nIndex);
						((ArrayList)alMaxWarning[nOuterIndex]).Add(nIndex != 0 ? (nIndex - 1) : 0);
						break;
						default:
						((ArrayList)alMaxWarning[nOuterIndex]).Add(nIndex != 0 ? (nIndex - 1) : 0);
						break;
					}
					nLastArea		= 1;
				}
				else if(pConfig.BActivateMinWarning &&
					((IConvertible)yValue).ToDouble(null) < ((IConvertible)fMinWarning).ToDouble(null))
				{
					// switch to minimum warning region
					switch(nLastArea)
					{
						case 0:
						((ArrayList)alNormal[nOuterIndex]).Add(nIndex);
						((ArrayList)alMinWarning[nOuterIndex]).Add(nIndex != 0 ? (nIndex - 1) : 0);
						break;
						// This is the mirror case of a jump from the maximum band straight to the
						// minimum band.
						case 1:
						((ArrayList)alNormal[nOuterIndex]).Add(nIndex-1);
						((ArrayList)alNormal[nOuterIndex]).Add(nIndex);
						((ArrayList)alMaxWarning[nOuterIndex]).Add(nIndex);
						((ArrayList)alMinWarning[nOuterIndex]).Add(nIndex != 0 ? (nIndex - 1) : 0);
						break;
						case 2:
						break;
						default:
						((ArrayList)alMinWarning[nOuterIndex]).Add(nIndex != 0 ? (nIndex - 1) : 0);
						break;
					}
					nLastArea		= 2;
				}
				else
				{
					// switch to normal area
					switch(nLastArea)
					{
						case 0:
						break;
						case 1:
						((ArrayList)alMaxWarning[nOuterIndex]).Add(nIndex);
						((ArrayList)alNormal[nOuterIndex]).Add(nIndex != 0 ? (nIndex - 1) : 0);
						break;
						case 2:
						((ArrayList)alMinWarning[nOuterIndex]).Add(nIndex);
						((ArrayList)alNormal[nOuterIndex]).Add(nIndex != 0 ? (nIndex - 1) : 0);
						break;
						// For the first point (-1) only a start index is recorded. Index 0 is
						// clamped, so the first run starts at 0.
						default:
						((ArrayList)alNormal[nOuterIndex]).Add(nIndex != 0 ? (nIndex - 1) : 0);
						break;
					}
					nLastArea		= 0;
				}
				return nLastArea;
			}
			/// <summary>
			/// Add last recorded point to coloring area of graph nOuterIndex
			/// </summary>
			/// <param name="nLength"></param>
			/// <param name="nLastArea"></param>
			/// <param name="nOuterIndex"></param>
			private int AddLastPointToColoredRegion(int nLength, int nLastArea, int nOuterIndex)
			{
				// An area of -1 means no point was added (empty series), so nothing is closed.
				switch(nLastArea)
				{
					case 0:
					((ArrayList)alNormal[nOuterIndex]).Add(nLength-1);
					break;
					case 1:
					((ArrayList)alMaxWarning[nOuterIndex]).Add(nLength-1);
					break;
					case 2:
					((ArrayList)alMinWarning[nOuterIndex]).Add(nLength-1);
					break;
				}
				return nLastArea;
			}
			#endregion
			public override bool Paint(PaintEventArgs e, PlotLib pb)
			{
				// Skip this right at the beginning.
				if(this.bVisible && this.pYData != null && this.pXData[0] != null)
				{
					for(int h=this.pYData.GetLength(0), k=0; k < h && this.pYData[k] != null; k++)
					{
						int i			= Math.Min(this.pYData[k].GetLength(0), this.pXData[0].GetLength(0));

						// A null entry means the cached coordinates were invalidated by
						// AddSingleDataPoint. They are rebuilt here from the raw data using the
						// same ring rotation as FillData.
						if(pPoints[k] == null)
						{
							if(pXData[0] == null)
								return false;

							// Coordinates storage is invalid; try to recalculate
							pPoints[k]	= new PointF[Math.Min(this.pYData[k].GetLength(0), this.pXData[0].GetLength(0))];
							pRealPoints[k] = new PointF[Math.Min(this.pYData[k].GetLength(0), this.pXData[0].GetLength(0))];

							for(int j=0; j < i; j++)
							{
								this.pPoints[k][j].X = this.aAxisSystem.TcXXConverter.ConvertToNumber(this.pXData[0][(j+this.nRing)%i]);
								this.pPoints[k][j].Y = this.aAxisSystem.M_tcYYConverter.ConvertToNumber(this.pYData[k][(j+this.nRing)%i]);
								this.pRealPoints[k][j]	= aAxisSystem.VirtualToReal(pPoints[k][j], pb);
							}
						}

						if(pb.AdditionalLines != null)
						{
							// Draw the additional lines, clipped to the view
							Rectangle rClip = rClipView;
							if(!pb.ShowXAxis)
								rClip.Height = ((PlotLib)pb).ClientRectangle.Height;
							// Additional lines are clipped to the painting area. With the X axis
							// hidden the clip extends to the full client height.
							e.Graphics.SetClip(rClip);
							foreach(PlotLibLine obPlotLibLine in pb.AdditionalLines)
							{
								if(obPlotLibLine.Horizontal)
								{
									PointF p1 = new PointF(0, this.aAxisSystem.M_tcYYConverter.ConvertToNumber(obPlotLibLine.Position));
									p1 = this.aAxisSystem.VirtualToReal(p1, pb);
									p1.X = rClip.X;
									PointF p2 = new PointF(rClip.X + rClip.Width, p1.Y);
									e.Graphics.DrawLine(obPlotLibLine.Pen, p1, p2);
									// The computed end points are stored back on the line,
									// presumably so callers can hit-test them. They are rewritten
									// on every paint and for every series.
									obPlotLibLine.P1 = p1;
									obPlotLibLine.P2 = p2;                                    
								}
								else
								{
									PointF p1 = new PointF(this.aAxisSystem.TcXXConverter.ConvertToNumber(obPlotLibLine.Position), 0);                                    
									p1 = this.aAxisSystem.VirtualToReal(p1, pb);                                    
									p1.Y = rClip.Y;                                    
									PointF p2 = new PointF(p1.X, rClip.Y + rClip.Height);
									e.Graphics.DrawLine(obPlotLibLine.Pen, p1, p2);
									obPlotLibLine.P1 = p1;
									obPlotLibLine.P2 = p2;
								}
							}
						}

						try{
							// Fewer than two points leave the loop over series entirely rather
							// than skipping to the next one.
							if(pRealPoints[k].Length >= 2)
							{
								e.Graphics.SetClip(this.rClipView);

								// Basic distinction at graph type
								switch(pConfig.NType)
								{
									// LINE
									case 1:
										if(pConfig.BActivateMaxWarning ||
											pConfig.BActivateMinWarning)
										{
											PaintLinesWithWarningAreas(k, e);
										}
										else
											e.Graphics.DrawLines(pConfig.PPen, pRealPoints[k]);
										break;

										// POINT
									case 2:
										if(pConfig.BActivateMaxWarning ||
											pConfig.BActivateMinWarning)
										{
											PaintPointsWithWarningAreas(k, e);
										}
										else
										{
											foreach(PointF p in pRealPoints[k])
											{
												e.Graphics.DrawLine(pConfig.PPen, p.X-2, p.Y-2, p.X+2, p.Y+2);
												e.Graphics.DrawLine(pConfig.PPen, p.X+2, p.Y-2, p.X-2, p.Y+2);
											}
										}
										break;
										// curve
									case 3:
										if(pConfig.BActivateMaxWarning ||
											pConfig.BActivateMinWarning)
										{
											PaintCurvesWithWarningAreas(k, e);
										}
										else
											e.Graphics.DrawCurve(pConfig.PPen, pRealPoints[k]);
										break;

										// Stairs
									case 4:
										if(pConfig.BActivateMaxWarning ||
											pConfig.BActivateMinWarning)
										{
											PaintStepsWithWarningAreas(k, e);
										}
										else
											for(int j=Math.Min(this.pYData[k].GetLength(0), this.pXData[0].GetLength(0))-2;j>=0;j--)
											{
												// Each step is drawn as a horizontal segment at the
												// current Y up to the next X, then a vertical
												// segment to the next Y.
												e.Graphics.DrawLine(pConfig.PPen, pRealPoints[k][j].X, pRealPoints[k][j].Y, pRealPoints[k][j+1].X, pRealPoints[k][j].Y);
												e.Graphics.DrawLine(pConfig.PPen, pRealPoints[k][j+1].X, pRealPoints[k][j].Y, pRealPoints[k][j+1].X, pRealPoints[k][j+1].Y);
											}
										break;

										// Dots
									case 5:
										if(pConfig.BActivateMaxWarning ||
											pConfig.BActivateMinWarning)
										{
											PaintDotsWithWarningAreas(k, e);
										}
										else
										{
											SolidBrush			shgTmp		= new SolidBrush(pConfig.PPen.Color);
											foreach(PointF p in pRealPoints[k])
												e.Graphics.FillEllipse(shgTmp, p.X-2-pConfig.PPen.Width, p.Y-2-pConfig.PPen.Width, 1+(float)(2*pConfig.PPen.Width), 1+(float)(2*pConfig.PPen.Width));
										}
										break;

										// Big Dot with white border
									case 6:
										if(pConfig.BActivateMaxWarning ||
											pConfig.BActivateMinWarning)
										{
											PaintPointsWithWarningAreas(k, e);
										}
										else
										{
											SolidBrush			shgTmp		= new SolidBrush(pConfig.PPen.Color);
											foreach(PointF p in pRealPoints[k])
											{
												e.Graphics.FillEllipse(Brushes.White, p.X-4-pConfig.PPen.Width, p.Y-4-pConfig.PPen.Width, 8+(float)(2*pConfig.PPen.Width), 8+(float)(2*pConfig.PPen.Width));
												e.Graphics.FillEllipse(shgTmp, p.X-3-pConfig.PPen.Width, p.Y-3-pConfig.PPen.Width, 6+(float)(2*pConfig.PPen.Width), 6+(float)(2*pConfig.PPen.Width));
											}
										}
										break;

										// Rect
									case 7:
										if(pConfig.BActivateMaxWarning ||
											pConfig.BActivateMinWarning)
										{
											PaintPointsWithWarningAreas(k, e);
										}
										else
										{
											SolidBrush			shgTmp		= new SolidBrush(pConfig.PPen.Color);
											foreach(PointF p in pRealPoints[k])
											{
												e.Graphics.FillRectangle(shgTmp, p.X-3-pConfig.PPen.Width, p.Y-3-pConfig.PPen.Width, 6+(float)(2*pConfig.PPen.Width), 6+(float)(2*pConfig.PPen.Width));
												e.Graphics.DrawRectangle(pConfig.PPen, p.X-3-pConfig.PPen.Width, p.Y-3-pConfig.PPen.Width, 6+(float)(2*pConfig.PPen.Width), 6+(float)(2*pConfig.PPen.Width));
											}
										}
										break;

									// Circle
									case 8:
										if(pConfig.BActivateMaxWarning ||
											pConfig.BActivateMinWarning)
										{
											PaintPointsWithWarningAreas(k, e);
										}
										else
										{
											foreach(PointF p in pRealPoints[k])
												e.Graphics.DrawEllipse(pConfig.PPen, p.X-10-pConfig.PPen.Width+3, p.Y-10-pConfig.PPen.Width+3, 14+(float)(2*pConfig.PPen.Width), 14+(float)(2*pConfig.PPen.Width));
										}
										break;
								}
								// vital!!
								e.Graphics.SetClip(pb.ClientRectangle);
							}
							else
							{
								break;
							}
						}
						catch(System.OverflowException)
						{
							// Points that can't be drawn are skipped
						}
						catch(Exception exTmp)
						{
							System.Diagnostics.Debug.Assert(false, "GraphPaintError", exTmp.Message);
						}
					}
				}
				this.bInvalidate	= false;
				return true;
			}
			/// <summary>
			/// Calculate the clip regions for the view and the warning areas of this graph
			/// </summary>
			/// <param name="pl">
			/// The layout of the drawing space
			/// </param>
			private void CalculateClipRegion(PlotLib pl)
			{
				// Create viewport clip region
				rClipView						= new Rectangle(pl.PaintingAreaOrigin.X,
					pl.PaintingAreaOrigin.Y, pl.PaintingAreaSize.X,
					pl.PaintingAreaSize.Y);

				PointF nWarningH				= this.aAxisSystem.VirtualToReal(
					new PointF(0, this.aAxisSystem.M_tcYYConverter.ConvertToNumber(pConfig.OMaximumWarning)),
					pl);
				PointF nWarningL				= this.aAxisSystem.VirtualToReal(
					new PointF(0, this.aAxisSystem.M_tcYYConverter.ConvertToNumber(pConfig.OMinimumWarning)),
					pl);

				// Warning clip rectangles depend on the Y direction. With direction -1 larger
				// values sit higher on screen, so the maximum band is above the warning line (from
				// the top down to nWarningH.Y).
				if(this.aAxisSystem.GetProperties().PDirection.Y == -1)
				{
					// Determine clip regions for Warning areas
					if(pConfig.BActivateMaxWarning && pConfig.BActivateMinWarning)
					{
						rClipRectMax				= new RectangleF(rClipView.X, rClipView.Y,
							rClipView.Width, nWarningH.Y);
						rClipRectMin				= new RectangleF(rClipView.X, nWarningL.Y,
							rClipView.Width, pl.PaintingAreaSize.Y-nWarningL.Y);
						// The normal band overlaps its neighbours by one pixel so that no gap
						// appears at the warning lines.
						rClipRectNormal				= new RectangleF(rClipView.X, nWarningH.Y-1,
							rClipView.Width, nWarningL.Y-nWarningH.Y+1);

					}
					else if(pConfig.BActivateMaxWarning)
					{
						rClipRectMax				= new RectangleF(rClipView.X, rClipView.Y,
							rClipView.Width, nWarningH.Y);
						rClipRectMin				= new RectangleF(rClipView.X, rClipView.Y,
							rClipView.Width, rClipView.Height);
						rClipRectNormal				= new RectangleF(rClipView.X, nWarningH.Y-1,
							rClipView.Width, rClipView.Height-nWarningH.Y+1);
					}
					else if(pConfig.BActivateMinWarning)
					{
						rClipRectMax				= new RectangleF(rClipView.X, rClipView.Y,
							rClipView.Width, rClipView.Height);
						rClipRectMin				= new RectangleF(rClipView.X, nWarningL.Y,
							rClipView.Width, pl.PaintingAreaSize.Y-nWarningL.Y);
						rClipRectNormal				= new RectangleF(rClipView.X, rClipView.Y,
							rClipView.Width, nWarningL.Y-rClipView.Y+1);
					}
				}
				else
				{
					// Determine clip regions for Warning areas
					if(pConfig.BActivateMaxWarning && pConfig.BActivateMinWarning)
					{
						// In the other orientation the maximum band lies below the warning line.
						// These rectangles use the whole control rather than the painting area,
						// and the view clip limits them when they are intersected.
						rClipRectMax				= new RectangleF(0, nWarningH.Y, pl.Width,
							pl.Height-nWarningH.Y);
						rClipRectMin				= new RectangleF(0, 0, pl.Width, nWarningL.Y);
						rClipRectNormal				= new RectangleF(0, nWarningL.Y-1, pl.Width,
							nWarningH.Y-nWarningL.Y+1);
					}
					else if(pConfig.BActivateMaxWarning)
					{
						rClipRectMax				= new RectangleF(0, nWarningH.Y, pl.Width,
							pl.Height-nWarningH.Y);
						rClipRectMin				= new RectangleF(0, 0, pl.Width, pl.Height);
						rClipRectNormal				= new RectangleF(0, 0, pl.Width,
							pl.Height-rClipRectMax.Height+1);
					}
					else if(pConfig.BActivateMinWarning)
					{
						rClipRectMax				= new RectangleF(0, 0, pl.Width, pl.Height);
						rClipRectMin				= new RectangleF(0, 0, pl.Width, nWarningL.Y);
						rClipRectNormal				= new RectangleF(0, nWarningL.Y-1, pl.Width,
							pl.Height-nWarningL.Y+1);
					}
				}
			}

			/// <summary>
			/// Paints this graph to the given drawing space g, while considering Warning marks to be drawn
			/// on axis
			/// </summary>
			/// <param name="nIndex"></param>
			/// <param name="e"></param>
			private void PaintCurvesWithWarningAreas(int nIndex, PaintEventArgs e)
			{
				// Paint separately on warning level, etc
				if(pConfig.BActivateMaxWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMax);

					// Each pass draws the whole curve and lets the clip region select the part in
					// its band. The clip is then reset to the view before the next band is
					// intersected.
					e.Graphics.DrawCurve(pConfig.PMaximumWarningPen, pRealPoints[nIndex]);
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}
				// Paint separately on minimum warning level, etc
				if(pConfig.BActivateMinWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMin);

					e.Graphics.DrawCurve(pConfig.PMinimumWarningPen, pRealPoints[nIndex]);
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}
				// Paint normal graph area
				// Intersect clipping region with normal graph area clipping region
				e.Graphics.IntersectClip(rClipRectNormal);

				e.Graphics.DrawCurve(pConfig.PPen, pRealPoints[nIndex]);
			}

			/// <summary>
			/// Paints this graph to the given Drawing space g, while considering Warning marks to be drawn
			/// on the specified axis.
			/// </summary>
			/// <param name="nIndex"></param>
			/// <param name="e"></param>
			private void PaintLinesWithWarningAreas(int nIndex, PaintEventArgs e)
			{
				if(pConfig.BActivateMaxWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMax);

					// Are there any parts of this graph above maximum warning level?
					ArrayList alMax = (ArrayList)alMaxWarning[nIndex];
					for(int i=0; i+1 < alMax.Count;i+=2)
					{
						// Pairs (start, end) from the band lists give runs of segments j..j+1. A
						// run of start == end draws nothing.
						for(int j=(int)alMax[i]; j<(int)alMax[i+1]; j++)
							e.Graphics.DrawLine(pConfig.PMaximumWarningPen,
								pRealPoints[nIndex][j],
								pRealPoints[nIndex][j+1]);
					}
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}
				if(pConfig.BActivateMinWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMin);

					ArrayList alMin = (ArrayList)alMinWarning[nIndex];
					for(int i=0; i+1 < alMin.Count;i+=2)
					{
						for(int j=(int)alMin[i]; j<(int)alMin[i+1]; j++)
							e.Graphics.DrawLine(pConfig.PMinimumWarningPen,
								pRealPoints[nIndex][j],
								pRealPoints[nIndex][j+1]);
					}
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}

				// Intersect clipping region with normal graph area clipping region
				e.Graphics.IntersectClip(rClipRectNormal);

				ArrayList alNorm = (ArrayList)alNormal[nIndex];
				for(int i=0; i+1 < alNorm.Count;i+=2)
				{
					for(int j=(int)alNorm[i]; j<(int)alNorm[i+1]; j++)
						e.Graphics.DrawLine(pConfig.PPen,
							pRealPoints[nIndex][j],
							pRealPoints[nIndex][j+1]);
				}
			}

			/// <summary>
			/// Paints this graph to the screen or a printer device, while considering the warnings as high
			/// or low lying as the normal graph space.
			/// </summary>
			/// <param name="nIndex"></param>
			/// <param name="e"></param>
			private void PaintPointsWithWarningAreas(int nIndex, PaintEventArgs e)
			{
				// Paint separately on warning level, etc
				if(pConfig.BActivateMaxWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMax);

					ArrayList alMax = (ArrayList)alMaxWarning[nIndex];
					for(int i=0; i+1 < alMax.Count;i+=2)
					{
						for(int j=(int)alMax[i]; j<(int)alMax[i+1]; j++)
						{
							e.Graphics.DrawLine(pConfig.PMaximumWarningPen,
								pRealPoints[nIndex][j].X-2, pRealPoints[nIndex][j].Y-2,
								pRealPoints[nIndex][j].X+2, pRealPoints[nIndex][j].Y+2);
							e.Graphics.DrawLine(pConfig.PMaximumWarningPen,
								pRealPoints[nIndex][j].X+2, pRealPoints[nIndex][j].Y-2,
								pRealPoints[nIndex][j].X-2, pRealPoints[nIndex][j].Y+2);
						}
					}
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}
				// Paint separately on minimum warning level, etc
				if(pConfig.BActivateMinWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMin);

					ArrayList alMin = (ArrayList)alMinWarning[nIndex];
					for(int i=0; i+1 < alMin.Count;i+=2)
					{
						for(int j=(int)alMin[i]; j<(int)alMin[i+1]; j++)
						{
							e.Graphics.DrawLine(pConfig.PMinimumWarningPen,
								pRealPoints[nIndex][j].X-2, pRealPoints[nIndex][j].Y-2,
								pRealPoints[nIndex][j].X+2, pRealPoints[nIndex][j].Y+2);
							e.Graphics.DrawLine(pConfig.PMinimumWarningPen,
								pRealPoints[nIndex][j].X+2, pRealPoints[nIndex][j].Y-2,
								pRealPoints[nIndex][j].X-2, pRealPoints[nIndex][j].Y+2);
						}
					}
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}
				// Paint normal graph area
				// Intersect clipping region with normal graph area clipping region
				e.Graphics.IntersectClip(rClipRectNormal);

				ArrayList alNorm = (ArrayList)alNormal[nIndex];
				for(int i=0; i+1 < alNorm.Count;i+=2)
				{
					for(int j=(int)alNorm[i]; j<(int)alNorm[i+1]; j++)
					{
						e.Graphics.DrawLine(pConfig.PPen,
							pRealPoints[nIndex][j].X-2, pRealPoints[nIndex][j].Y-2,
							pRealPoints[nIndex][j].X+2, pRealPoints[nIndex][j].Y+2);
						e.Graphics.DrawLine(pConfig.PPen,
							pRealPoints[nIndex][j].X+2, pRealPoints[nIndex][j].Y-2,
							pRealPoints[nIndex][j].X-2, pRealPoints[nIndex][j].Y+2);
						// This repeats the second stroke of the cross.
						e.Graphics.DrawLine(pConfig.PPen,
							pRealPoints[nIndex][j].X+2, pRealPoints[nIndex][j].Y-2,
							pRealPoints[nIndex][j].X-2, pRealPoints[nIndex][j].Y+2);
					}
				}
			}
			private void PaintDotsWithWarningAreas(int nIndex, PaintEventArgs e)
			{
				// Paint separately on warning level, etc
				if(pConfig.BActivateMaxWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMax);

					ArrayList alMax = (ArrayList)alMaxWarning[nIndex];
					SolidBrush shgTmp = new SolidBrush(pConfig.PMaximumWarningPen.Color);
					for(int i=0; i+1 < alMax.Count;i+=2)
					{
						for(int j=(int)alMax[i]; j<(int)alMax[i+1]; j++)
							e.Graphics.FillEllipse(shgTmp, pRealPoints[nIndex][j].X-2-pConfig.PPen.Width, pRealPoints[nIndex][j].Y-2-pConfig.PPen.Width, 1+(float)(2*pConfig.PPen.Width), 1+(float)(2*pConfig.PPen.Width));
					}
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}
				// Paint separately on minimum warning level, etc
				if(pConfig.BActivateMinWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMin);

					ArrayList alMin = (ArrayList)alMinWarning[nIndex];
					SolidBrush shgTmp = new SolidBrush(pConfig.PMinimumWarningPen.Color);
					for(int i=0; i+1 < alMin.Count;i+=2)
					{
						for(int j=(int)alMin[i]; j<(int)alMin[i+1]; j++)
							e.Graphics.FillEllipse(shgTmp, pRealPoints[nIndex][j].X-2-pConfig.PPen.Width, pRealPoints[nIndex][j].Y-2-pConfig.PPen.Width, 1+(float)(2*pConfig.PPen.Width), 1+(float)(2*pConfig.PPen.Width));
					}
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}
				// Paint normal graph area
				// Intersect clipping region with normal graph area clipping region
				e.Graphics.IntersectClip(rClipRectNormal);

				ArrayList alNorm = (ArrayList)alNormal[nIndex];
				SolidBrush shgTmpNorm = new SolidBrush(pConfig.PPen.Color);
				for(int i=0; i+1 < alNorm.Count;i+=2)
				{
					for(int j=(int)alNorm[i]; j<(int)alNorm[i+1]; j++)
						e.Graphics.FillEllipse(shgTmpNorm, pRealPoints[nIndex][j].X-2-pConfig.PPen.Width, pRealPoints[nIndex][j].Y-2-pConfig.PPen.Width, 1+(float)(2*pConfig.PPen.Width), 1+(float)(2*pConfig.PPen.Width));
				}
			}
			/// <summary>
			/// Paints this graph to the given drawing space g, while considering Warning marks to be drawn
			/// on axis
			/// </summary>
			/// <param name="nIndex"></param>
			/// <param name="e"></param>
			private void PaintStepsWithWarningAreas(int nIndex, PaintEventArgs e)
			{
				// Paint separately on warning level, etc
				if(pConfig.BActivateMaxWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMax);

					ArrayList alMax = (ArrayList)alMaxWarning[nIndex];
					for(int i=0; i+1 < alMax.Count;i+=2)
					{
						for(int j=(int)alMax[i]; j<(int)alMax[i+1]; j++)
						{
							e.Graphics.DrawLine(pConfig.PMaximumWarningPen,
								pRealPoints[nIndex][j].X, pRealPoints[nIndex][j].Y,
								pRealPoints[nIndex][j+1].X, pRealPoints[nIndex][j].Y);
							e.Graphics.DrawLine(pConfig.PMaximumWarningPen,
								pRealPoints[nIndex][j+1].X, pRealPoints[nIndex][j].Y,
								pRealPoints[nIndex][j+1].X, pRealPoints[nIndex][j+1].Y);
						}
					}
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}
				// Paint separately on minimum warning level, etc
				if(pConfig.BActivateMinWarning)
				{
					// Intersect with warning region clipping region
					e.Graphics.IntersectClip(rClipRectMin);

					ArrayList alMin = (ArrayList)alMinWarning[nIndex];
					for(int i=0; i+1 < alMin.Count;i+=2)
					{
						for(int j=(int)alMin[i]; j<(int)alMin[i+1]; j++)
						{
							e.Graphics.DrawLine(pConfig.PMinimumWarningPen,
								pRealPoints[nIndex][j].X, pRealPoints[nIndex][j].Y,
								pRealPoints[nIndex][j+1].X, pRealPoints[nIndex][j].Y);
							e.Graphics.DrawLine(pConfig.PMinimumWarningPen,
								pRealPoints[nIndex][j+1].X, pRealPoints[nIndex][j].Y,
								pRealPoints[nIndex][j+1].X, pRealPoints[nIndex][j+1].Y);
						}
					}
					// Set to viewport again
					e.Graphics.SetClip(rClipView);
				}
				// Paint normal graph area
				// Intersect clipping region with normal graph area clipping region
				e.Graphics.IntersectClip(rClipRectNormal);

				ArrayList alNorm = (ArrayList)alNormal[nIndex];
				for(int i=0; i+1 < alNorm.Count;i+=2)
				{
					for(int j=(int)alNorm[i]; j<(int)alNorm[i+1]; j++)
					{
						e.Graphics.DrawLine(pConfig.PPen,
							pRealPoints[nIndex][j].X, pRealPoints[nIndex][j].Y,
							pRealPoints[nIndex][j+1].X, pRealPoints[nIndex][j].Y);
						e.Graphics.DrawLine(pConfig.PPen,
							pRealPoints[nIndex][j+1].X, pRealPoints[nIndex][j].Y,
							pRealPoints[nIndex][j+1].X, pRealPoints[nIndex][j+1].Y);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// This class constitutes a line at a given x or y value.
		/// Pen is a single black pen of 1 pixel width by default.
		/// </summary>
		public class PlotLibLine
		{
			private object _position;
			private bool _bHorizontal = true;
			private Pen _pen;
			private PointF _pP1;
			private PointF _pP2;
			private static Pen _penDefault = new Pen(Color.Black, 1);

			/// <summary>
			/// Position is in axis units and is converted with the axis converter of each graph
			/// that paints the line.
			/// </summary>
			public PlotLibLine(object position, bool bHorizontal)
			{
				_position = position;
				_bHorizontal = bHorizontal;
			}
			#region Attribute Accessors
			public Pen Pen
			{
				get
				{
					// The item was already instantiated.
					if(_pen != null)
						return _pen;
					else
						return _penDefault;
				}
				set
				{
					this._pen = value;
				}
			}
			public bool Horizontal
			{
				get
				{
					return _bHorizontal;
				}
			}
			public object Position
			{
				get 
				{
					return _position;
				}
			}

			public PointF P1
			{
				get
				{
					return _pP1;
				}
				set
				{
					_pP1 = value;
				}
			}
			public PointF P2
			{
				get
				{
					return _pP2;
				}
				set
				{
					_pP2 = value;
				}
			}
			#endregion
		}
	}
}
