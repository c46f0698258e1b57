/*
 * Holds the drawing settings of one graph and of one axis subdivision, and copies them into and
 * back out of a Hashtable with string keys. Each key ends with the plotlib id and then the graph
 * id, or the axis and subdivision ids, each after a space. Each class has three entry points: a
 * default constructor with built-in values, a constructor that rebuilds the fields from a table,
 * and WriteToHashtable, which adds them to a table. Every key the reading constructor looks up is
 * one that WriteToHashtable writes, so key strings must be changed in both places together. Pens,
 * brushes and fonts are stored as plain parts (width, ARGB int, dash style; name, size, style) and
 * rebuilt as new GDI+ objects when read.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Lorvolin.GMProgrammer.GMPlotLib
{
	/// <summary>
	/// GraphTypeConfigClass
	/// </summary>
	public class GraphTypeConfigClass
	{
		/// <summary>
		/// Holds one of the GCGT_ values below; both constructors store it as a plain int, and
		/// nothing here checks its range.
		/// </summary>
		public int NType;
		public string StTypeName;

		/// <summary>
		/// The codes run from 0 to 8, and only their int value goes into the table under "Graph
		/// Type".
		/// </summary>
		public const int GCGT_NOTYPE = 0;
		public const int GCGT_LINES = 1;
		public const int GCGT_POINTS = 2;
		public const int GCGT_CURVES = 3;
		public const int GCGT_STEPS = 4;
		public const int GCGT_DOTS = 5;
		public const int GCGT_CIRCLEPOINTS = 6;
		public const int GCGT_BOXPOINTS = 7;
		public const int GCGT_FIXEDPOINTS = 8;

		/// <summary>
		/// When no separate warning pens are configured, both warning pen fields point at this same
		/// Pen object, so changing its colour or width also changes them.
		/// </summary>
		public Pen PPen;
		/// <summary>
		/// Stored and read as an int under "Graph Labeled"; it defaults to 0.
		/// </summary>
		public int NLabeled;

		public bool BActivateMaxWarning;
		public bool BActivateMinWarning;

		/// <summary>
		/// Typed as object, so whatever boxed value the table holds is kept as it is; the default
		/// is a boxed float 0f.
		/// </summary>
		public object OMaximumWarning;
		public object OMinimumWarning;

		public Pen PMaximumWarningPen;
		public Pen PMinimumWarningPen;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public GraphTypeConfigClass()
		{
			NType = GraphTypeConfigClass.GCGT_LINES;
			StTypeName = "LineType";
			PPen = new Pen(Color.Red, 1);
			// Both warning pens share PPen itself rather than copies of it, so they draw exactly
			// like the main pen until they are replaced.
			PMaximumWarningPen = PPen;
			PMinimumWarningPen = PPen;
			NLabeled = 0;

			BActivateMinWarning = false;
			BActivateMaxWarning = false;

            // Boxed as float so the default has the same type as any float warning value read from
            // a table.
            OMaximumWarning = 0f;
			OMinimumWarning = 0f;

		}

		/// <summary>
		/// Class Constructor
		/// </summary>
		/// <param name="hash">the hash-table containing all the configurations</param>
		/// <param name="nIDPlotLib">the identifier of the plotlib</param>
		/// <param name="nIDGraph">the identifier of the graph</param>
		public GraphTypeConfigClass(Hashtable hash , int nIDPlotLib, int nIDGraph)
		{
			// These keys are required: with nIDPlotLib 2 and nIDGraph 5 the key is "Graph Type 2
			// 5". A missing entry returns null, and unboxing null to int or float throws. A value
			// of another boxed type throws InvalidCastException.
			NType = (int)hash["Graph Type "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];
			StTypeName = (string)hash["Graph Type Name "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];
			float fPenWidth = (float)hash["Graph Pen Width "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];
			// Color.FromArgb(int) reads alpha from the high byte, which matches the Color.ToArgb
			// value that WriteToHashtable stores.
			PPen = new Pen(Color.FromArgb((int)hash["Graph Pen Color "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()]), fPenWidth);
			PPen.DashStyle = (DashStyle)(hash["Graph Pen DashStyle "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()]);
			NLabeled = (int) hash["Graph Labeled "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];

			// The warning flags are optional keys: a table without them still loads, and both
			// warnings are then switched off.
			if (hash.Contains("Graph ActivateMaxWarning "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
                BActivateMaxWarning = (bool) hash["Graph ActivateMaxWarning "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];
			else
				BActivateMaxWarning = false;
			if (hash.Contains("Graph ActivateMinWarning "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
				BActivateMinWarning = (bool)hash["Graph ActivateMinWarning "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];
			else
				BActivateMinWarning = false;

			// When present, the value is stored without a cast and keeps whatever type was put
			// into the table.
			if (hash.Contains("Graph MaxWarningValue "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
				OMaximumWarning = hash["Graph MaxWarningValue "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];
			else
				OMaximumWarning = 0f;

			if (hash.Contains("Graph MinWarningValue "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
				OMinimumWarning = hash["Graph MinWarningValue "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];
			else
				OMinimumWarning = 0f;

			// A separate maximum-warning pen is built only when the width, colour and dash style
			// keys are all present; if any one is missing, the field falls back to sharing PPen.
			if (hash.Contains("Graph MaxWarningPen Width "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
			{
				if (hash.Contains("Graph MaxWarningPen Color "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
				{
					if (hash.Contains("Graph MaxWarningPen DashStyle "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
					{
						float fPenWidthMax = (float)hash["Graph MaxWarningPen Width "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];
						this.PMaximumWarningPen = new Pen(Color.FromArgb((int)hash["Graph MaxWarningPen Color "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()]), fPenWidthMax);
						this.PMaximumWarningPen.DashStyle = (DashStyle)(hash["Graph MaxWarningPen DashStyle "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()]);
					}
					else
						PMaximumWarningPen = PPen;
				}
				else
					PMaximumWarningPen = PPen;
			}
			else
				PMaximumWarningPen = PPen;

			// This follows the same all-three-keys rule as the maximum pen, falling back to the
			// shared PPen.
			if (hash.Contains("Graph MinWarningPen Width "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
			{
				if (hash.Contains("Graph MinWarningPen Color "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
				{
					if (hash.Contains("Graph MinWarningPen DashStyle "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()))
					{
						float fPenWidthMin = (float)hash["Graph MinWarningPen Width "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()];
						this.PMinimumWarningPen = new Pen(Color.FromArgb((int)hash["Graph MinWarningPen Color "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()]), fPenWidthMin);
						this.PMinimumWarningPen.DashStyle = (DashStyle)(hash["Graph MinWarningPen DashStyle "+nIDPlotLib.ToString()+" "+nIDGraph.ToString()]);
					}
					else
						PMinimumWarningPen = PPen;
				}
				else
					PMinimumWarningPen = PPen;
			}
			else
				PMinimumWarningPen = PPen;
		}

		/// <summary>
		/// writes the configuration of the graph to a hash
		/// </summary>
		public bool WriteToHashtable(Hashtable hash, int nIDPlotLib, int nIDGraph)
		{
			// Hashtable.Add throws ArgumentException for a key that already exists, so writing the
			// same plotlib and graph ids twice into one table fails partway. When no exception is
			// thrown, the method returns true.
			hash.Add("Graph Type "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.NType);
			hash.Add("Graph Type Name "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.StTypeName);

			StringConverter TC = new StringConverter();
			hash.Add("Graph Pen Width "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.PPen.Width);
			hash.Add("Graph Pen Color "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.PPen.Color.ToArgb());
			hash.Add("Graph Pen DashStyle "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.PPen.DashStyle);
			hash.Add("Graph Labeled "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.NLabeled);

			hash.Add("Graph ActivateMaxWarning "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.BActivateMaxWarning);
			hash.Add("Graph ActivateMinWarning "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.BActivateMinWarning);

			hash.Add("Graph MaxWarningValue "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.OMaximumWarning);
			hash.Add("Graph MinWarningValue "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.OMinimumWarning);

			// The warning pens are written even when they share PPen, so reading the table back
			// gives them their own Pen objects with the same settings instead of one shared
			// instance.
			hash.Add("Graph MaxWarningPen Width "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.PMaximumWarningPen.Width);
			hash.Add("Graph MinWarningPen Width "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.PMinimumWarningPen.Width);
			hash.Add("Graph MaxWarningPen Color "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.PMaximumWarningPen.Color.ToArgb());
			hash.Add("Graph MinWarningPen Color "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.PMinimumWarningPen.Color.ToArgb());
			hash.Add("Graph MaxWarningPen DashStyle "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.PMaximumWarningPen.DashStyle);
			hash.Add("Graph MinWarningPen DashStyle "+nIDPlotLib.ToString()+" "+nIDGraph.ToString(), this.PMinimumWarningPen.DashStyle);

            return true;
		}

	}

	/// <summary>
	/// Sub-Division - Configuration
	/// </summary>
	public class SubDivisionConfigClass
	{

		/// <summary>
		/// the point where is drawn
		/// </summary>
		public Point PDirection;
	
		/// <summary>
		/// the pen in which is drawn
		/// </summary>
		public Pen PPen;

		/// <summary>
		/// The size of the sub-division
		/// </summary>
		public int NSize;

		/// <summary>
		/// Number of divisions
		/// </summary>
		public float FDivision;
	
		/// <summary>
		/// distance between divisions
		/// </summary>
		public float FDistance;
	
		/// <summary>
		/// shows if labels should be created
		/// </summary>
		public int NLabelAlignmentType;

		/// <summary>
		/// type of labels
		/// </summary>
		public int NTypeOfLabel;

		/// <summary>
		/// format of the label
		/// </summary>
		public Font FLabelFont;
	
		/// <summary>
		/// format of the label
		/// </summary>
		public SolidBrush BLabelColor;

		/// <summary>
		/// Only its Alignment is saved and restored; any other StringFormat settings return to
		/// their defaults when read.
		/// </summary>
		public StringFormat SfLabelFormat;

		/// <summary>
		/// a bool value indication the grid should be drawn
		/// </summary>
		public bool BGrid;

		/// <summary>
		/// the pen in which the grid should be drawn
		/// </summary>
		public Pen PGridPen;


		/// <summary>
		/// Default Constructor
		/// </summary>
		public SubDivisionConfigClass()
		{
			// Point is a struct, so its fields can be set directly on the zero value the field
			// starts with.
			PDirection.X = 1;
			PDirection.Y = -1;

			PPen = new Pen(Color.Black, 1);

			SfLabelFormat = new StringFormat();
			SfLabelFormat.Alignment = StringAlignment.Center;

			FLabelFont = new Font("Arial", 10);
			BLabelColor = new SolidBrush(Color.Black);

			NSize = 3;
			// With FDivision 0 and FDistance 1, the default subdivision has 0 divisions with a
			// distance of 1 between them.
			FDivision = 0;
			FDistance = 1;

			NLabelAlignmentType = 6;
			NTypeOfLabel = 0;

			// The grid is drawn by default, with a gray dashed 1-pixel pen.
			BGrid = true;

			PGridPen = new Pen(Color.Gray, 1);
			PGridPen.DashStyle = DashStyle.Dash;
		}

		/// <summary>
		/// Class Constructor
		/// </summary>
		/// <param name="hash">hashtable containing all the configurations</param>
		/// <param name="nIDPlotLib">the identifier of the plotlib</param>
		/// <param name="nIDAxis">the identifier of the axis </param>
		/// <param name="nIDSubDivision">the identifier of the sub-division</param>
		public SubDivisionConfigClass(Hashtable hash, int nIDPlotLib, int nIDAxis, int nIDSubDivision)
		{
			// Direction X is optional and defaults to 1, but Direction Y is required; a missing Y
			// key makes the int unboxing throw.
			this.PDirection = new Point();
			if (hash.Contains("Axis SubDivision Direction X "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()))
				PDirection.X = (int) hash["Axis SubDivision Direction X "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			else
				PDirection.X = 1;
			PDirection.Y = (int) hash["Axis SubDivision Direction Y "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			// Pen width, colour and dash style are all required here; no fallback pen exists for
			// this class.
			float fPenWidth = (float)hash["Axis SubDivision Pen Width "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			PPen = new Pen(Color.FromArgb((int)hash["Axis SubDivision Pen Color "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()]), fPenWidth);
			this.PPen.DashStyle = (DashStyle)(hash["Axis SubDivision Pen DashStyle "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()]);
			NSize = (int)hash["Axis SubDivision Size "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			FDivision = (float)hash["Axis SubDivision NumberOfDivisions "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			FDistance = (float)hash["Axis SubDivision DistanceBetweenDivisions "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			NLabelAlignmentType = (int)hash["Axis SubDivision Label AlignmentType "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			NTypeOfLabel = (int)hash["Axis SubDivision Label Type "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			// Font style is optional; without it, the two-argument Font constructor gives a
			// regular style. Font name and size are required in both branches.
			if (hash.Contains("Axis SubDivision Label Font Style "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()))
				FLabelFont = new Font((string)hash["Axis SubDivision Label Font Name "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()],
					(float)hash["Axis SubDivision Label Font Size "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()],
					(FontStyle)hash["Axis SubDivision Label Font Style "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()]);
			else
				FLabelFont = new Font((string)hash["Axis SubDivision Label Font Name "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()],
					(float)hash["Axis SubDivision Label Font Size "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()]);
			BLabelColor = new SolidBrush(Color.FromArgb((int)hash["Axis SubDivision Label Brush Color "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()]));
			SfLabelFormat = new StringFormat();
			// The cast is an unboxing, so the table must hold a boxed StringAlignment, as
			// WriteToHashtable stores, and not a plain int.
			SfLabelFormat.Alignment = (StringAlignment)hash["Axis SubDivision Label Format Alignment "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];

			// This key starts with "Axis Grid Paint" and has no "SubDivision" in its prefix, but
			// it still carries all three ids.
			BGrid = (bool) hash["Axis Grid Paint "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			float fPenWidthGrid = (float)hash["Axis SubDivision Grid Pen Width "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
			this.PGridPen = new Pen(Color.FromArgb((int)hash["Axis SubDivision Grid Pen Color "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()]), fPenWidthGrid);
			this.PGridPen.DashStyle = (DashStyle)hash["Axis SubDivision Grid Pen DashStyle "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString()];
		}

		/// <summary>
		/// writes the configuration to a hash 
		/// </summary>
		public bool WriteToHashtable(Hashtable hash, int nIDPlotLib, int nIDAxis, int nIDSubDivision)
		{
			// Goes false when any of PPen, FLabelFont, BLabelColor, SfLabelFormat or PGridPen is
			// null. The remaining keys are still added, but every key skipped this way is required
			// by the reading constructor, so such a table cannot be loaded back.
			bool bReturn = true;
			StringConverter TC = new StringConverter();
			// X is always written, so tables made here take the key-present branch in the reading
			// constructor.
			hash.Add("Axis SubDivision Direction X "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.PDirection.X);
			hash.Add("Axis SubDivision Direction Y "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.PDirection.Y);
			if (PPen != null)
			{
				hash.Add("Axis SubDivision Pen Width "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.PPen.Width);
				hash.Add("Axis SubDivision Pen Color "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.PPen.Color.ToArgb());
				hash.Add("Axis SubDivision Pen DashStyle "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.PPen.DashStyle);
			}
			else
				bReturn = false;
			hash.Add("Axis SubDivision Size "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.NSize);
			hash.Add("Axis SubDivision NumberOfDivisions "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.FDivision);
			hash.Add("Axis SubDivision DistanceBetweenDivisions "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.FDistance);
			hash.Add("Axis SubDivision Label AlignmentType "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.NLabelAlignmentType);
			hash.Add("Axis SubDivision Label Type "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.NTypeOfLabel);
			if (FLabelFont != null)
			{
				hash.Add("Axis SubDivision Label Font Size "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.FLabelFont.Size);
				hash.Add("Axis SubDivision Label Font Name "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.FLabelFont.Name);
				// Writing the style makes the reading constructor use its three-argument Font
				// branch, so bold or italic survives the round trip.
				hash.Add("Axis SubDivision Label Font Style "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.FLabelFont.Style);
			}
			else
				bReturn = false;
			if (BLabelColor != null)
				hash.Add("Axis SubDivision Label Brush Color "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(),this.BLabelColor.Color.ToArgb());
			else
				bReturn = false;

			if (SfLabelFormat != null)
				hash.Add("Axis SubDivision Label Format Alignment "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.SfLabelFormat.Alignment);
			else
				bReturn = false;
			// Hashtable.Add throws on a duplicate key, so each set of plotlib, axis and
			// subdivision ids can be written only once per table.
			hash.Add("Axis Grid Paint "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.BGrid);
			if (PGridPen != null)
			{
				hash.Add("Axis SubDivision Grid Pen Width "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.PGridPen.Width);
				hash.Add("Axis SubDivision Grid Pen Color "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.PGridPen.Color.ToArgb());
				hash.Add("Axis SubDivision Grid Pen DashStyle "+nIDPlotLib.ToString()+" "+nIDAxis.ToString()+" "+nIDSubDivision.ToString(), this.PGridPen.DashStyle);
			}
			else
				bReturn = false;

			return bReturn;
		}
	}

}
