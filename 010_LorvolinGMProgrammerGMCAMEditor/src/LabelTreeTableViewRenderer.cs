/*
 * Draws the text cells of a tree table view as single-line labels. DrawCell turns the cell value
 * into a string and replaces line breaks with two spaces. It then fills the background with a
 * brush that depends on read-only state and on the CAM segment data behind the row, and draws the
 * text in the area from GetEditableArea. GetEditableArea, in turn, narrows non-empty column 0
 * cells to the width measured by GetPreferredWidth. Text is bold unless the CAM model node reports
 * the column as automatic. Four shared static instances cover the two ellipsis styles with and
 * without read-only handling.
 */
using System;
using _3S.ElreVia;
using _3S.ElreVia.Controls;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.CAMObject;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
	/// <summary>
	/// Implementation for ITreeTableViewRenderer that considers the generic table view
	/// model node state for rendering the cells.
	/// </summary>
	public class LabelTreeTableViewRenderer : ITreeTableViewRenderer
	{
		//==========================================================================    //2017.11.09
		// ASSESSORS
		public static ITreeTableViewRenderer NormalStringWithReadOnly { get { return normalStringWithReadOnly; } }
		public static ITreeTableViewRenderer PathStringWithReadOnly { get { return pathStringWithReadOnly; } }
		//==========================================================================
		public static ITreeTableViewRenderer NormalString { get { return normalString; } }
		public static ITreeTableViewRenderer PathString { get { return pathString; } }

		#region ITreeTableViewRenderer Members
		/// <summary>
		/// DrawCell cuts the drawn text to its first 4096 characters, while
		/// GetStringForPreferredWidth measures the full string, so a longer value can measure wider
		/// than what is drawn.
		/// </summary>
		private static readonly int MAX_STRING_LENGTH = 4096;


		//==========================================================================    //2017.11.08
		private static ITreeTableViewRenderer normalStringWithReadOnly = new LabelTreeTableViewRenderer(false,true);
		/// <summary>
		/// Shared instances built with the two-argument constructor, so DrawCell checks read-only
		/// state and uses the read-only brushes.
		/// </summary>
		private static ITreeTableViewRenderer pathStringWithReadOnly   = new LabelTreeTableViewRenderer(true ,true);

		/// <summary>
		/// The three formats differ only in Alignment. GetStringFormat picks one from the column's
		/// TextAlign, and DrawCell passes it whole to DrawString but reads only its Alignment on
		/// the TextRenderer path.
		/// </summary>
		protected StringFormat _leftFormat, _centerFormat, _rightFormat;
		/// <summary>
		/// Only the two-argument constructor sets this; while it stays false, DrawCell always takes
		/// GetBackColorBrush and GetForeColorBrush.
		/// </summary>
		protected bool _bConsiderReadOnly = false;
		//==========================================================================


		private static ITreeTableViewRenderer normalString = new LabelTreeTableViewRenderer(false);
		private static ITreeTableViewRenderer pathString = new LabelTreeTableViewRenderer(true);

		/// <summary>
		/// Selects path-style trimming in all three formats and adds TextFormatFlags.PathEllipsis
		/// when drawing with TextRenderer.
		/// </summary>
		private bool _bPathEllipses;

		/// <summary>
		/// Builds the three alignment formats. All three are no-wrap, draw no hotkey prefix, are
		/// vertically centered and count trailing spaces when measuring.
		/// </summary>
		public LabelTreeTableViewRenderer(bool bPathEllipses)
		{
			_bPathEllipses = bPathEllipses;

			_leftFormat = new StringFormat(StringFormat.GenericDefault);
			_leftFormat.Alignment = StringAlignment.Near;
			_leftFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			_leftFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_leftFormat.LineAlignment = StringAlignment.Center;
			// With path ellipses, a long file path keeps its start and its last segment and drops
			// the middle; otherwise characters are cut at the end.
			_leftFormat.Trimming = _bPathEllipses ? StringTrimming.EllipsisPath : StringTrimming.EllipsisCharacter;

			_centerFormat = new StringFormat(StringFormat.GenericDefault);
			_centerFormat.Alignment = StringAlignment.Center;
			_centerFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			_centerFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_centerFormat.LineAlignment = StringAlignment.Center;
			_centerFormat.Trimming = _bPathEllipses ? StringTrimming.EllipsisPath : StringTrimming.EllipsisCharacter;

			_rightFormat = new StringFormat(StringFormat.GenericDefault);
			_rightFormat.Alignment = StringAlignment.Far;
			_rightFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			_rightFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_rightFormat.LineAlignment = StringAlignment.Center;
			_rightFormat.Trimming = _bPathEllipses ? StringTrimming.EllipsisPath : StringTrimming.EllipsisCharacter;
		}

		//==========================================================================	   //2017.11.08
		//For internal CAM table tree view:	  //2017.11.08
		public LabelTreeTableViewRenderer(bool bPathEllipses, bool bConsiderReadOnly):this(bPathEllipses)
		{
			// The chained constructor has already built the formats before this flag is set.
			_bConsiderReadOnly = bConsiderReadOnly;
		}
		//==========================================================================

		/// <summary>
		/// Renders the specified node and column
		/// </summary>
		/// <param name="node"></param>
		/// <param name="nModelColumnIndex"></param>
		/// <param name="g"></param>
		public virtual void DrawCell(TreeTableViewNode node, int nModelColumnIndex, Graphics g)
		{
			// The node must belong to a view; its font, colors, column alignment and model node
			// all come from that view.
			if (node == null) throw new ArgumentNullException("node");
			if (g == null) throw new ArgumentNullException("g");

			TreeTableView view= node.View;
			if (view == null) throw new ArgumentException("The node is not associated with a view.");

			// ConvertToString gives null for a null value or one without a string converter;
			// mapping it to empty keeps the background fill running for such cells.
			string szText = ConvertToString(node.CellValues[nModelColumnIndex]);
			if (szText == null) szText = string.Empty;

			//==========================================================================
			bool bReadOnly = false;
			// A read-only view makes every cell read-only without asking the model. Otherwise the
			// model node's IsEditable decides for this column, and a missing model node leaves the
			// cell drawn as editable.
			if (_bConsiderReadOnly)
			{
				bReadOnly = node.View.ReadOnly;
				if (!bReadOnly &&	//if view is read-only, the model independends on it.
				(node.View != null))
				{
					ITreeTableNode modelnode=node.View.GetModelNode(node);
					if (modelnode != null)
					{
						bReadOnly =bReadOnly || !modelnode.IsEditable(nModelColumnIndex);
					}
				}
			}
			//==========================================================================

			string szTextReplaced = szText.Replace("\r\n", "  ").Replace("\r", "  ").Replace("\n", "  ");
			StringFormat format= GetStringFormat(view, nModelColumnIndex);
			// GetEditableArea is virtual, so the filled and drawn area follows any override,
			// including the narrowed column 0 area.
			Rectangle rectText = GetEditableArea(node, nModelColumnIndex, g);
			
			// The background is filled before the text so the text stays on top; brushes are
			// created per call and disposed here.
			using (Brush backBrush = bReadOnly ? GetReadOnlyBackColorBrush(node, nModelColumnIndex) : GetBackColorBrush(node, nModelColumnIndex) )
			{
				g.FillRectangle(backBrush, rectText);
			}
			
			using (Brush brush = bReadOnly ? GetReadOnlyForeColorBrush(node, nModelColumnIndex) : GetForeColorBrush(node, nModelColumnIndex))
			{
				using (Font font=new Font(view.Font, GetFontStyle(node, nModelColumnIndex)))
				{
					if (szTextReplaced.Length > MAX_STRING_LENGTH)
						szTextReplaced = szTextReplaced.Substring(0, MAX_STRING_LENGTH);

					// A SolidBrush yields one color, which TextRenderer can draw with a
					// transparent background so the fill just made stays visible. Any other brush
					// falls back to Graphics.DrawString with the StringFormat.
					if (brush is SolidBrush)
					{
						//2017.09.07 use drawText method to fit the multi language characters
						TextFormatFlags textformat = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
						if (this._bPathEllipses == true) textformat = textformat | TextFormatFlags.PathEllipsis;

						// TextFormatFlags.Default is zero, so Near adds nothing and left alignment
						// is TextRenderer's own default; Center and Far map to HorizontalCenter
						// and Right.
						if(format.Alignment == StringAlignment.Near) textformat = textformat| TextFormatFlags.Default;
						else if(format.Alignment == StringAlignment.Center) textformat = textformat| TextFormatFlags.HorizontalCenter;
						else if(format.Alignment == StringAlignment.Far) textformat = textformat| TextFormatFlags.Right;
					
						TextRenderer.DrawText(g, szTextReplaced, font, rectText, ((SolidBrush)brush).Color,System.Drawing.Color.Transparent,textformat);
					}
					else
						g.DrawString(szTextReplaced, font, brush, rectText, format);
				}
			}
		}

		/// <summary>
		/// Gets the bounds for a particular cell.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="nModelColumnIndex"></param>
		/// <param name="g"></param>
		/// <returns></returns>
		public virtual Rectangle GetEditableArea(TreeTableViewNode node, int nModelColumnIndex, Graphics g)
		{
			if (node == null) throw new ArgumentNullException("node");
			// Other columns, and column 0 with null or empty text, use the editor bounds
			// unchanged.
			Rectangle rectText = node.GetBounds(nModelColumnIndex, CellBoundsPortion.Editor);

			// For text in column 0, the width is clamped to the preferred width and centered,
			// shifted 2 pixels right and inset 2 pixels top and bottom. Example: X=10, Width=100,
			// preferred 40 gives X=10+(100-40)/2+2=42, Width=40. Non-string values never equal
			// string.Empty, so they count as text.
			if (nModelColumnIndex == 0 && node.CellValues[nModelColumnIndex] != null && !node.CellValues[nModelColumnIndex].Equals(string.Empty))
			{
				rectText.X += (rectText.Width - Math.Min(GetPreferredWidth(node, nModelColumnIndex, g), rectText.Width)) / 2 + 2;
				rectText.Width = Math.Min(GetPreferredWidth(node, nModelColumnIndex, g), rectText.Width);
				rectText.Y += 2;
				rectText.Height -= 4;
			}

			return rectText;
		}

		/// <summary>
		/// Gets the width for the specified node and column.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="nColumnIndex"></param>
		/// <param name="g"></param>
		/// <returns></returns>
		public virtual int GetPreferredWidth(TreeTableViewNode node, int nColumnIndex, Graphics g)
		{
			// Measures the flattened text with the same font style DrawCell uses, through
			// TextRenderer to match how solid-brush text is drawn. Null or empty text returns just
			// the 2-pixel border.
			if (node == null) throw new ArgumentNullException("node");
			if (g == null) throw new ArgumentNullException("g");

			TreeTableView view= node.View;
			if (view == null) throw new ArgumentException("The node is not associated with a view.");

			string s = GetStringForPreferredWidth(node, nColumnIndex);
			int nWidth = 0;
			if (!string.IsNullOrEmpty(s))
			{
				GetStringFormat(view, nColumnIndex);
				using (Font font = new Font(view.Font, GetFontStyle(node, nColumnIndex)))
				{
					//2017.09.07 use TextRenderer measureText method to fit the multi language characters
					nWidth = TextRenderer.MeasureText(s, font).Width;
				}
			}

			// add 2 pixels for border
			return nWidth + 2;

		}

		/// <summary>
		/// This string representation is intended as tooltip.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="nModelColumnIndex"></param>
		/// <returns></returns>
		public virtual string GetStringRepresentation(TreeTableViewNode node, int nModelColumnIndex)
		{
			// Unlike DrawCell, this keeps line breaks and may return null.
			if (node == null) throw new ArgumentNullException("node");

			return ConvertToString(node.CellValues[nModelColumnIndex]);
		}
		#endregion
		protected virtual string GetStringForPreferredWidth(TreeTableViewNode node, int nModelColumnIndex)
		{
			// Uses the same line-break flattening as DrawCell so the measured width matches the
			// drawn line; null and empty come back as they are.
			string s = ConvertToString(node.CellValues[nModelColumnIndex]);
			if (string.IsNullOrEmpty(s))
				return s;
			return s.Replace("\r\n", "  ").Replace("\r", "  ").Replace("\n", "  ");
		}

		/// <summary>
		/// Returns the string representation of the given value.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		protected virtual string ConvertToString(object value)
		{
			// Strings pass through unchanged; other values use their TypeDescriptor converter when
			// it can convert to string, and null results otherwise.
			string s;
			if (value is string)
			{
				s = (string)value;
			}
			else
			{
				if (value != null)
				{
					TypeConverter conv = TypeDescriptor.GetConverter(value);
					if (conv != null && conv.CanConvertTo(typeof(string)))
					{
						s = conv.ConvertToString(value);
					}
					else
					{
						s = null;
					}
				}
				else
				{
					s = null;
				}
			}
			return s;
		}

		/// <summary>
		/// Returns one of this renderer's shared format fields, which every later call reuses, so
		/// callers must not change or dispose it. Left and any unlisted alignment map to the left
		/// format.
		/// </summary>
		protected virtual StringFormat GetStringFormat(TreeTableView view, int nModelColumnIndex)
		{
			if (view == null) throw new ArgumentNullException("view");
			switch (view.Columns2[nModelColumnIndex].TextAlign)
			{
				case HorizontalAlignment.Right:
					return _rightFormat;
				case HorizontalAlignment.Center:
					return _centerFormat;
				default:
					return _leftFormat;
			}
		}

		/// <summary>
		/// Only CAMTableEntryNode model nodes can turn bold, when IsAutomatic is false for the
		/// column; every other node draws regular.
		/// </summary>
		protected virtual FontStyle GetFontStyle(TreeTableViewNode node, int nColumnIndex)
		{
			ITreeTableNode modelnode = node.View.GetModelNode(node);
			FontStyle fs = FontStyle.Regular;
			CAMTableEntryNode camModelNode = modelnode as CAMTableEntryNode;
			
			if (camModelNode != null)
			{
				fs |= camModelNode.IsAutomatic(nColumnIndex) ? 0 : FontStyle.Bold;
			}

			return fs;
		}

		/// <summary>
		/// Each call creates a new brush that the caller disposes; DrawCell does this through using
		/// blocks.
		/// </summary>
		protected virtual Brush GetForeColorBrush(TreeTableViewNode node, int nColumnIndex)
		{
			// Default implementation
			return new SolidBrush(node.View.ForeColor);
		}
		//==========================================================================	 //2017.11.09
		protected virtual Brush GetReadOnlyForeColorBrush (TreeTableViewNode node, int nColumnIndex)
		{
			// By default read-only text uses the same color as editable text; only the background
			// differs.
			return new SolidBrush(node.View.ForeColor);
		}
		//==========================================================================
		protected virtual Brush GetBackColorBrush(TreeTableViewNode node, int nColumnIndex)
		{
			// Highlights incomplete segment data in yellow. Column 1 is highlighted when the
			// segment type equals Common.SEGMENTTYPEOFUNKNOWN, column 2 when the end point's X is
			// not completed, and column 3 when its Y is not completed. Anything else gets a
			// transparent fill that leaves the view's background showing.
			ITreeTableNode modelnode = node.View.GetModelNode(node);
			CAMTableEntryNode camModelNode = modelnode as CAMTableEntryNode;

			if (camModelNode != null)
			{
				if (camModelNode.ItemData != null && camModelNode.ItemData is IGMCAMSegment)
				{
					if (nColumnIndex == 1 && ((IGMCAMSegment)camModelNode.ItemData).SegmentType.Equals(Common.SEGMENTTYPEOFUNKNOWN))
					{
						return new SolidBrush(Color.Yellow);
					}

					if (nColumnIndex == 2 && !((IGMCAMPoint)((IGMCAMSegment)camModelNode.ItemData).EndPoint).IsXCompleted)
					{
						return new SolidBrush(Color.Yellow);
					}

					if (nColumnIndex == 3 && !((IGMCAMPoint)((IGMCAMSegment)camModelNode.ItemData).EndPoint).IsYCompleted)
					{
						return new SolidBrush(Color.Yellow);
					}
				}
			}

			return new SolidBrush(Color.Transparent);
		}

		//==========================================================================	  //2017.11.09
		protected virtual Brush GetReadOnlyBackColorBrush (TreeTableViewNode node, int nColumnIndex)
		{
			// Read-only cells get a dark gray fill, except column 0 of rows whose item data is a
			// segment, which stays transparent.
			ITreeTableNode modelnode=node.View.GetModelNode(node);
			CAMTableEntryNode camModelNode=modelnode as CAMTableEntryNode;
		
			if (camModelNode != null)
			{
				if ((camModelNode.ItemData != null) && (camModelNode.ItemData is IGMCAMSegment))	//2017.11.09
				{
					if (nColumnIndex == 0)
					{
						return new SolidBrush(Color.Transparent);
					}
				}
			}
			return new SolidBrush(Color.DarkGray);
		}
		//==========================================================================

	}
}
