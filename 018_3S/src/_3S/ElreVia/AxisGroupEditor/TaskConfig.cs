using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.IECTextEditor;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// The tasks of an axis group: the bus task its axes run in (shown only) and the planning task,
	/// chosen among the tasks of the application.
	/// </summary>
	public class TaskConfig : UserControl, ITaskConfig
	{
		private readonly TextBox m_tbBusTask = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
		private readonly Panel m_panelPlanningTask = new Panel { Dock = DockStyle.Fill, Height = 20 };
		private readonly Button m_btInputAssistant = new Button { Text = "...", Width = 24, Anchor = AnchorStyles.Left };
		private readonly ErrorProvider m_ep = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
		private readonly List<Pair<Guid, IMessage>> m_marks = new List<Pair<Guid, IMessage>>();
		private ISingleLineIECTextEditor8 m_editorPlanningTask;
		private int m_nProj;
		private Guid m_gdApp;
		/// <summary>
		/// True only while a stored name is shown, so the editor's change callback does not report
		/// it as a user change.
		/// </summary>
		private bool m_bSuppressChanged;

		public TaskConfig()
		{
			var layout = new TableLayoutPanel { ColumnCount = 3, RowCount = 2, Dock = DockStyle.Fill };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.Controls.Add(new Label { Text = Strings.TaskConfig_BusTask, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			layout.Controls.Add(m_tbBusTask, 1, 0);
			layout.Controls.Add(new Label { Text = Strings.Cmp_PlanningTask, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
			layout.Controls.Add(m_panelPlanningTask, 1, 1);
			layout.Controls.Add(m_btInputAssistant, 2, 1);
			Controls.Add(layout);
			// Fixed height; the control does not follow its rows.
			Height = 56;
			m_btInputAssistant.Click += OnInputAssistant;
		}

		/// <summary>
		/// Raised when the user changes the planning task.
		/// </summary>
		public event EventHandler ConfigChanged;

		public void Init(int nProj, Guid gdApp, string stBusTaskName, string stPlanningTaskName)
		{
			m_nProj = nProj;
			m_gdApp = gdApp;
			// The editor and its tasks category are built only on the first Init; later calls
			// reuse them.
			if (m_editorPlanningTask == null)
			{
				m_editorPlanningTask = IntelliH.CreateIECEditor(nProj, m_panelPlanningTask, OnPlanningTaskChanged,
					new IInputAssistantCategory[] { IntelliH.CreateTasksCategory(nProj, gdApp, Strings.InputAssistant_Tasks) }, true);
			}
			SetBusTaskName(stBusTaskName);
			SetPlanningTaskName(stPlanningTaskName);
		}

		public void SetBusTaskName(string stBusTaskName)
		{
			m_tbBusTask.Text = stBusTaskName;
		}

		public string PlanningTaskName
		{
			// Valid only after Init, which creates the editor.
			get { return m_editorPlanningTask.Text; }
		}

		/// <summary>
		/// Shows the stored planning task without raising ConfigChanged.
		/// </summary>
		public void SetPlanningTaskName(string stPlanningTaskName)
		{
			// Cleared right after SetText, so later edits raise ConfigChanged again.
			m_bSuppressChanged = true;
			IntelliH.SetText(m_editorPlanningTask, stPlanningTaskName);
			m_bSuppressChanged = false;
		}

		private void OnPlanningTaskChanged(object sender, EventArgs e)
		{
			if (!m_bSuppressChanged)
			{
				ConfigChanged?.Invoke(this, e);
			}
		}

		private void OnInputAssistant(object sender, EventArgs e)
		{
			string stSelected = IntelliH.InvokeInputAssistant(m_nProj, m_gdApp, m_editorPlanningTask.InputAssistantCategories, this);
			// Null or empty means nothing was chosen, and the text stays as it is.
			if (!string.IsNullOrEmpty(stSelected))
			{
				// Not suppressed, so a chosen task raises ConfigChanged like typed text.
				IntelliH.SetText(m_editorPlanningTask, stSelected);
			}
		}

		public void SetReadOnly(bool bReadOnly)
		{
			// Needs Init first, like every member that uses the editor.
			m_editorPlanningTask.ReadOnly = bReadOnly;
			m_btInputAssistant.Enabled = !bReadOnly;
		}

		public void Mark(IAxisGroupPosition agp, int nLength, Guid gdCategory, IMessage msg)
		{
			// All marks belong to the single planning task field, so the position is not used.
			m_marks.Add(Fun.Pair(gdCategory, msg));
			ShowMarks();
		}

		public void Unmark(IAxisGroupPosition agp, int nLength, Guid gdCategory, IMessage msg)
		{
			int idx = m_marks.FindIndex(p => p.first == gdCategory && p.second == msg);
			if (idx != -1)
			{
				m_marks.RemoveAt(idx);
				ShowMarks();
			}
		}

		public void UnmarkAll(Guid gdCategory)
		{
			if (m_marks.RemoveAll(p => p.first == gdCategory) > 0)
			{
				ShowMarks();
			}
		}

		private void ShowMarks()
		{
			// Shows the latest mark; an empty text clears the icon.
			m_ep.SetError(m_panelPlanningTask, m_marks.Count == 0 ? "" : m_marks[m_marks.Count - 1].second.Text);
		}

		public void Select(IAxisGroupPosition agp, int nLength, out Control selectedControl)
		{
			m_editorPlanningTask.Control.Focus();
			// A column past the end only focuses the editor.
			if (agp.Column <= m_editorPlanningTask.Text.Length)
			{
				m_editorPlanningTask.Select((int)agp.Column, nLength);
			}
			selectedControl = m_panelPlanningTask;
		}

		public IAxisGroupPosition GetSelection(out int nLength)
		{
			nLength = m_editorPlanningTask.SelectionLength;
			// The tasks part has a single entry, so its id is always 0.
			return APEnvironment.CreateAxisGroupPositionHelper().Create(AxisGroupPositionPart.Tasks, 0, (uint)m_editorPlanningTask.SelectionStart);
		}

		/// <summary>
		/// The replaced text is set like a typed one, so ConfigChanged stores it.
		/// </summary>
		public bool UndoableReplace(IAxisGroupPositionHelper ph, IAxisGroupPosition agp, int nLength, string stReplacement)
		{
			ph.NormalizeSelection((int)agp.Column, nLength, m_editorPlanningTask.Text.Length, out int nStart, out int nLengthN);
			IntelliH.SetText(m_editorPlanningTask, H.ReplaceInString(m_editorPlanningTask.Text, nStart, nLengthN, stReplacement));
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_ep.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
