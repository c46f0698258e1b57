using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// The default editor of the parameters of a kinematics: one row per input of the function
	/// block (name, value, unit). A row's index is the id of its parameter value.
	/// </summary>
	internal class KinematicConfigurator : UserControl, IKinematicsConfigurator
	{
		private readonly TableLayoutPanel m_layout = new TableLayoutPanel { ColumnCount = 3, AutoSize = true, Dock = DockStyle.Top };
		private readonly ErrorProvider m_ep = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
		private readonly List<TextBox> m_values = new List<TextBox>();
		private readonly List<KinematicFBInput> m_inputs = new List<KinematicFBInput>();
		/// <summary>
		/// Starts empty so that Mark, Unmark and UnmarkAll do nothing before the first Init.
		/// </summary>
		private List<Pair<Guid, IMessage>>[] m_marks = new List<Pair<Guid, IMessage>>[0];
		private Func<bool, IKinematicsConfig> m_getKinConfig;

		public KinematicConfigurator()
		{
			BackColor = System.Drawing.SystemColors.Window;
			m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			Controls.Add(m_layout);
		}

		public event EventHandler ConfigChanged;

		public Control Control
		{
			get { return this; }
		}

		public void Init(KinematicFB kfb, Func<bool, IKinematicsConfig> getKinConfig)
		{
			m_getKinConfig = getKinConfig;
			m_layout.SuspendLayout();
			m_layout.Controls.Clear();
			m_values.Clear();
			m_inputs.Clear();
			if (kfb != null)
			{
				m_inputs.AddRange(kfb.inputs);
			}
			m_layout.RowCount = m_inputs.Count;
			for (int i = 0; i < m_inputs.Count; i++)
			{
				// The loop variable is copied because a for loop shares one variable across all
				// iterations. Without the copy, every Validated handler would store the row index
				// after the last one.
				uint id = (uint)i;
				var tb = new TextBox { Dock = DockStyle.Fill };
				tb.Validated += (s, e) => StoreValue(id);
				m_values.Add(tb);
				m_layout.Controls.Add(new Label { Text = m_inputs[i].Variable.OrgName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
				m_layout.Controls.Add(tb, 1, i);
				m_layout.Controls.Add(new Label { Text = m_inputs[i].Unit, AutoSize = true, Anchor = AnchorStyles.Left }, 2, i);
			}
			// One mark list per row, rebuilt on each Init so that marks of the old rows are
			// dropped with them.
			m_marks = Enumerable.Range(0, m_inputs.Count).Select(i => new List<Pair<Guid, IMessage>>()).ToArray();
			m_layout.ResumeLayout();
			Reload();
			// Runs after ResumeLayout so that PreferredSize counts all the new rows.
			DoResize();
		}

		/// <summary>
		/// The rows show the values stored in the object.
		/// </summary>
		public void Reload()
		{
			// False asks for the config to read. Without a getter or config, every row shows empty
			// text.
			IKinematicsConfig cfg = m_getKinConfig == null ? null : m_getKinConfig(false);
			for (int i = 0; i < m_values.Count; i++)
			{
				IParameterValue pv = FindParam(cfg, (uint)i);
				m_values[i].Text = pv == null ? "" : pv.Value;
			}
		}

		/// <summary>
		/// Stores the row being edited, whose value is otherwise stored when it is left.
		/// </summary>
		public void Save(bool bCommit)
		{
			// Other rows were stored when they lost focus, so only the focused one can hold an
			// unstored change.
			int i = m_values.FindIndex(tb => tb.Focused);
			if (i >= 0)
			{
				StoreValue((uint)i);
			}
		}

		/// <summary>
		/// A changed value replaces its parameter value, so that the change can be undone.
		/// </summary>
		private void StoreValue(uint id)
		{
			IKinematicsConfig cfgRead = m_getKinConfig(false);
			IParameterValue pvRead = FindParam(cfgRead, id);
			string stValue = m_values[(int)id].Text;
			// An unchanged value does not ask for the config to change, so it adds no undo step
			// and raises no ConfigChanged. A row with no stored value is written even when it is
			// empty.
			if (pvRead != null && pvRead.Value == stValue)
			{
				return;
			}
			IKinematicsConfig cfg = m_getKinConfig(true);
			// A null config to change means the change cannot be made, so the row goes back to the
			// stored text.
			if (cfg == null)
			{
				m_values[(int)id].Text = pvRead == null ? "" : pvRead.Value;
				return;
			}
			IParameterValue pv = FindParam(cfg, id);
			if (pv != null)
			{
				// Remove, then add: this keeps at most one value per id and replaces it in one
				// step.
				cfg.ParameterValues.Remove(pv);
			}
			cfg.ParameterValues.Add(cfg.CreateParameterValue(m_inputs[(int)id].Variable.OrgName, id, stValue));
			ConfigChanged?.Invoke(this, EventArgs.Empty);
		}

		private static IParameterValue FindParam(IKinematicsConfig cfg, uint id)
		{
			return cfg == null ? null : cfg.ParameterValues.FirstOrDefault(pv => pv.Id == id);
		}

		public void SetOnlineState(bool bOnline)
		{
			foreach (TextBox tb in m_values)
			{
				tb.ReadOnly = bOnline;
			}
		}

		public void Mark(IAxisGroupPosition agp, int nLength, Guid gdCategory, IMessage msg)
		{
			// Ids beyond the rows are ignored; the uint id is compared to the array length.
			if (agp.Id < m_marks.Length)
			{
				m_marks[agp.Id].Add(Fun.Pair(gdCategory, msg));
				ShowMarks((int)agp.Id);
			}
		}

		public void Unmark(IAxisGroupPosition agp, int nLength, Guid gdCategory, IMessage msg)
		{
			if (agp.Id < m_marks.Length)
			{
				// Only the first match with the same category and the same message reference is
				// removed. A mark added twice needs two calls to Unmark.
				int idx = m_marks[agp.Id].FindIndex(p => p.first == gdCategory && p.second == msg);
				if (idx != -1)
				{
					m_marks[agp.Id].RemoveAt(idx);
					ShowMarks((int)agp.Id);
				}
			}
		}

		public void UnmarkAll(Guid gdCategory)
		{
			for (int i = 0; i < m_marks.Length; i++)
			{
				if (m_marks[i].RemoveAll(p => p.first == gdCategory) > 0)
				{
					ShowMarks(i);
				}
			}
		}

		/// <summary>
		/// The error icon of a row shows the text of its latest mark.
		/// </summary>
		private void ShowMarks(int i)
		{
			// An empty text clears the icon.
			m_ep.SetError(m_values[i], m_marks[i].Count == 0 ? "" : m_marks[i][m_marks[i].Count - 1].second.Text);
		}

		public void Select(IAxisGroupPosition agp, int nLength, out Control selectedControl)
		{
			selectedControl = this;
			if (agp.Id < m_values.Count)
			{
				TextBox tb = m_values[(int)agp.Id];
				tb.Focus();
				// A column past the end only focuses the row. The length is clipped to the rest of
				// the text: column 3, length 10 and text length 5 select 2 characters.
				if (agp.Column <= tb.Text.Length)
				{
					tb.Select((int)agp.Column, Math.Min(nLength, tb.Text.Length - (int)agp.Column));
				}
				selectedControl = tb;
			}
		}

		public IAxisGroupPosition GetSelection(AxisGroupPositionPart part, out int nLength)
		{
			int i = m_values.FindIndex(tb => tb.Focused);
			// With no focused row the length is 0 and the position is null.
			nLength = i < 0 ? 0 : m_values[i].SelectionLength;
			return i < 0 ? null : APEnvironment.CreateAxisGroupPositionHelper().Create(part, (uint)i, (uint)m_values[i].SelectionStart);
		}

		public bool UndoableReplace(IAxisGroupPositionHelper ph, IAxisGroupPosition agp, int nLength, string stReplacement)
		{
			if (agp.Id >= m_values.Count)
			{
				return false;
			}
			TextBox tb = m_values[(int)agp.Id];
			ph.NormalizeSelection((int)agp.Column, nLength, tb.Text.Length, out int nStart, out int nLengthN);
			tb.Text = H.ReplaceInString(tb.Text, nStart, nLengthN, stReplacement);
			// Setting Text raises no Validated event, so the value is stored here.
			StoreValue(agp.Id);
			return true;
		}

		/// <summary>
		/// The control is as high as its rows.
		/// </summary>
		public void DoResize()
		{
			Height = m_layout.PreferredSize.Height;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The error provider is not among the child controls, so it is disposed here.
				m_ep.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
