/*
 * Turns an axis group into a flat list of indented key/value text lines and prints them across as
 * many pages as needed. The constructor builds the lines once: the group's name, then each
 * kinematics present (main, then tool) with its parameters and its axis mapping, then the tasks.
 * PrintPage keeps its position in m_nCurrentLine between calls, so one painter instance must serve
 * every page of a print job in order. PrintLine measures and draws a single line, and it reports
 * when the line would not fit so that printing resumes on the next page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AxisGroupEditor
{
	internal class AxisGroupPrintPainter : IPrintPainterEx, IDisposable
	{
		/// <summary>
		/// Filled once in the constructor; the list order is the print order.
		/// </summary>
		private readonly IList<PrintLine> m_lines;
		/// <summary>
		/// Index of the next line to print; it only advances when a line fits, so a line that does
		/// not fit is printed first on the next page.
		/// </summary>
		private int m_nCurrentLine;
		private readonly Font m_font;
		private IAxisGroupObject2 m_ag;
		private SolidBrush m_brush;

		public AxisGroupPrintPainter(IAxisGroupObject2 ag, Font f)
		{
			m_ag = ag;
			m_font = f;
			m_brush = new SolidBrush(Color.Black);
			m_lines = CreateLines();
			m_nCurrentLine = 0;
		}

		#region IDisposable Members

		public void Dispose()
		{
			if (m_brush != null)
			{
				m_brush.Dispose();
				m_brush = null;
			}
		}

		#endregion //IDisposable Members

		#region IPrintPainterEx Members

		/// <summary>
		/// Returns true when a line did not fit, which means another page is needed, and false once
		/// every line has been printed; nConsumedHeight is the sum of the heights of the lines
		/// drawn on this page.
		/// </summary>
		public bool PrintPage(IPrintContext ctx, out int nConsumedHeight)
		{
			nConsumedHeight = 0;

			// Despite its name, x is the vertical position where the next line is drawn.
			int x = ctx.ThisPageRect.Top;
			while (m_nCurrentLine < m_lines.Count)
			{
				PrintLine line = m_lines[m_nCurrentLine];
				// Top moves down by the height already consumed while the height shrinks by the
				// same amount, so Bottom stays at the page's bottom edge.
				Rectangle thisLineRect = new Rectangle(
					ctx.ThisPageRect.X,
					x,
					ctx.ThisPageRect.Width,
					ctx.ThisPageRect.Height - nConsumedHeight);

				int nLineHeight = line.Print(ctx.Graphics, thisLineRect, m_font, m_brush);
				// A negative height means the line was not drawn because it would have crossed the
				// page bottom.
				if (nLineHeight < 0)
				{
					return true;
				}
				else
				{
					++m_nCurrentLine;
					x += nLineHeight;
					nConsumedHeight += nLineHeight;
				}
			}

			return false;
		}

		#endregion //IPrintPainterEx Members

		private IList<PrintLine> CreateLines()
		{
			List<PrintLine> lines = new List<PrintLine>();
			lines.Add(new PrintLine(Strings.Factory_Name, m_ag.MetaObject.Name, Indent(0)));
			if (m_ag.MainKinematics != null)
			{
				lines.AddRange(CreateLinesKin(m_ag.MainKinematics));
			}
			if (m_ag.ToolKinematics != null)
			{
				lines.AddRange(CreateLinesKin(m_ag.ToolKinematics));
			}
			lines.AddRange(CreateLinesTasks(m_ag.Tasks));
			return lines;
		}

		private static IList<PrintLine> CreateLinesKin(IKinematicsConfig kin)
		{
			List<PrintLine> lines = new List<PrintLine>();
			lines.Add(new PrintLine((Strings.Print_Kinematics), (kin.FBName), Indent(1)));
			// Section header with an empty value, so only the key is drawn.
			lines.Add(new PrintLine((Strings.Cmp_Parameters), (""), Indent(2)));
			foreach (IParameterValue param in kin.ParameterValues)
			{
				lines.Add(new PrintLine(param.Name, @"""" + param.Value + @"""", Indent(3)));
			}

			lines.Add(new PrintLine((Strings.Cmp_AxisMapping), (""), Indent(2)));
			// The zero-based position in the axis mapping is printed as the key, for example 0
			// "X", 1 "Y".
			int i = 0;
			foreach (string s in kin.AxisMapping)
			{
				lines.Add(new PrintLine(i.ToString(NumberFormatInfo.InvariantInfo), @"""" + s + @"""", Indent(3)));
				++i;
			}
			return lines;
		}

		private static IList<PrintLine> CreateLinesTasks(IAxisGroupTasks tasks)
		{
			return new List<PrintLine>()
			{
				new PrintLine(Strings.Cmp_AxisGroup_Tasks, "", Indent(1)),
				new PrintLine(Strings.Cmp_PlanningTask, tasks.PlanningTaskName, Indent(2)),
			};
		}

		/// <summary>
		/// Each level adds four dashes: Indent(0) is empty and Indent(2) is eight dashes.
		/// </summary>
		private static String Indent(int nNum)
		{
			return RepN((@"-"), nNum * 4);
		}

		private static String RepN(String st, int n)
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder((n * st.Length));
			for (int i = 0; i < n; ++i)
			{
				s.Append(st);
			}
			return s.ToString();
		}
	}

	internal class PrintLine
	{
		private readonly String m_stKey;
		private readonly String m_stValue;
		private readonly String m_stIndentText;

		public PrintLine(String stKey, String stValue, String stIndentText)
		{
			m_stKey = stKey;
			m_stValue = stValue;
			m_stIndentText = stIndentText;
		}

		public PrintLine(String stKey)
			: this(stKey, "", "")
		{
		}

		/// <summary>
		/// The key and the value are laid out side by side after the indent, and the line takes the
		/// height of the taller of the two once wrapped.
		/// </summary>
		public int Print(Graphics g, Rectangle pageRect, Font font, Brush brush)
		{
			int y = pageRect.Top;

			int nIndentWidth = 0;
			if (m_stIndentText != "")
			{
				// An empty indent is not measured and gets zero width.
				nIndentWidth = g.MeasureString(m_stIndentText, font, pageRect.Width).ToSize().Width;
			}

			int nLineWidth = pageRect.Width - nIndentWidth;

			int nLineHeight = 0;
			int nLeftWidth = 0;
			if (m_stKey != "")
			{
				Size leftSize = g.MeasureString(m_stKey, font, nLineWidth).ToSize();
				// The value wraps within the width left after the key.
				Size rightSize = g.MeasureString(m_stValue, font, nLineWidth - leftSize.Width).ToSize();
				nLineHeight = Math.Max(leftSize.Height, rightSize.Height);
				nLeftWidth = leftSize.Width;
			}
			else
			{
				nLineHeight = g.MeasureString(m_stValue, font, nLineWidth).ToSize().Height;
			}

			// Example: with a page bottom of 920, a line at y 900 that is 40 high ends at 940, so
			// it returns -1 and draws nothing.
			if (y + nLineHeight > pageRect.Bottom)
			{
				return -1;
			}

			Rectangle r = new Rectangle(pageRect.X + nIndentWidth, y, pageRect.Width - nIndentWidth, nLineHeight);

			if (m_stKey != String.Empty)
			{
				g.DrawString(m_stKey, font, brush, r);
				// The value starts where the key ends.
				r.X += nLeftWidth;
				r.Width -= nLeftWidth;
			}

			if (m_stValue != String.Empty)
			{
				g.DrawString(m_stValue, font, brush, r);
			}

			return nLineHeight;
		}
	}
}
