/*
 * Edits one axis's mapping text in a row made of a name label, a single-line IEC editor hosted in
 * a panel, an input assistant button, and a link that opens the drive whose name matches the text.
 * Init has to run before the other members, because it creates the editor that they all use. The
 * editor's text-change callback enables the link and raises MappingChanged, except during
 * SetMapping. Marks are (category, message) pairs, and the message of the newest one is shown on
 * the panel through the ErrorProvider. Dragging a single axis device from the navigator fills in
 * its name, and DD decodes and checks the drag data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using _3S.ElreVia.IECTextEditor;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.AxisGroupObject;
using System.Diagnostics;

namespace _3S.ElreVia.AxisGroupEditor
{
	public class AxisMapping : UserControl
	{
		private int m_nProj;
		private Guid m_gdApp;
		private uint m_id;
		private ISingleLineIECTextEditor8 m_editorAxisRef;
		/// <summary>
		/// Kept in insertion order; the last entry is the one whose message is shown.
		/// </summary>
		private IList<Pair<Guid, IMessage>> m_marks = new List<Pair<Guid, IMessage>>();
		private bool m_bSuppressMappingChanged = false;

		private IContainer components;
		private Button m_btInputAssistant;
		private Label m_lbAxisName;
		private TableLayoutPanel m_layout;
		private LinkLabel m_llbDrive;
		private Panel m_panelInput;
		private ErrorProvider m_ep;

		public AxisMapping()
		{
			InitializeComponent();
		}

		public void Init(int nProj, Guid gdApp, String stAxisName, uint id, String stMapping)
		{
			m_nProj = nProj;
			m_gdApp = gdApp;
			m_lbAxisName.Text = stAxisName;
			m_id = id;
			// The editor is created only once, so later Init calls only reset the labels and the
			// text.
			if (m_editorAxisRef == null)
			{
				m_editorAxisRef = IntelliH.CreateIECEditor(m_nProj, m_panelInput, RaiseMappingChanged, GetIntelliSenseCategories(), true);
			}
			m_editorAxisRef.CueText = Strings.PleaseEnterMapping;
			SetMapping(stMapping);
		}

		public void SetMapping(String stMapping)
		{
			// The flag stops the editor callback from raising MappingChanged while the text is set
			// from code. Replace, drag and drop, and the input assistant leave the flag clear.
			m_bSuppressMappingChanged = true;
			IntelliH.SetText(m_editorAxisRef, stMapping);
			m_bSuppressMappingChanged = false;
		}

		public uint Id
		{
			get { return m_id; }
		}

		public uint GetSelection(out int nLength)
		{
			nLength = m_editorAxisRef.SelectionLength;
			return (uint)(m_editorAxisRef.SelectionStart & 0xff);
		}

		public void Select(uint pos, int nLength)
		{
			// A position past the end of the text is ignored. A position equal to the length is
			// accepted, which places the caret at the end.
			if (pos <= m_editorAxisRef.Text.Length)
			{
				m_editorAxisRef.Select((int)pos, nLength);
			}
		}

		public void Mark(uint pos, int nLength, Guid gdCategory, IMessage msg)
		{
			m_marks.Add(Fun.Pair(gdCategory, msg));
			OnMarksChanged();
		}

		public void Unmark(uint pos, int nLength, Guid gdCategory, IMessage msg)
		{
			// Only the first pair equal to the given category and message is removed.
			Int32 idx = m_marks.IndexOf(Fun.Pair(gdCategory, msg));
			if (idx != -1)
			{
				m_marks.RemoveAt(idx);
				OnMarksChanged();
			}
		}

		public void UnmarkAll(Guid gdCategory)
		{
			// Removes every mark of the category, and refreshes the error display only when at
			// least one was removed.
			if (H.RemoveIf(m_marks, p => p.first == gdCategory) > 0)
			{
				OnMarksChanged();
			}
		}

		private void OnMarksChanged()
		{
			if (m_marks.Count == 0)
			{
				// An empty error string clears the error icon.
				m_ep.SetError(m_panelInput, "");
			}
			else
			{
				Pair<Guid, IMessage> p = m_marks[m_marks.Count - 1];
				m_ep.SetError(m_panelInput, p.second.Text);
			}
		}

		public bool Replace(IAxisGroupPositionHelper ph, int column, int nLength, string stReplacement)
		{
			int nStart, nEnd;
			// NormalizeSelection turns the column and length into start and end positions bounded
			// by the current text length.
			ph.NormalizeSelection(column, nLength, m_editorAxisRef.Text.Length, out nStart, out nEnd);
			IntelliH.SetText(m_editorAxisRef, H.ReplaceInString(m_editorAxisRef.Text, nStart, nEnd, stReplacement));
			return true;
		}

		public event EventHandler MappingChanged;

		public String Mapping
		{
			get
			{
				return m_editorAxisRef.Text;
			}
		}

		public void SetReadOnly(Boolean bReadOnly)
		{
			m_editorAxisRef.ReadOnly = bReadOnly;
			m_btInputAssistant.Enabled = !bReadOnly;
		}

		private static IInputAssistantCategory2[] GetIntelliSenseCategories()
		{
			IVariablesInputAssistantCategory cVariables = IntelliH.CreateAxisRefInputCategory(Strings.InputAssistant_AxisRefs);
			return new IInputAssistantCategory2[] { cVariables };
		}

		private void RaiseMappingChanged(Object sender, EventArgs e)
		{
			// Runs on every text change, suppressed or not: the link is enabled only while the
			// text names an existing drive.
			m_llbDrive.Enabled = (OH.FindDriveByName(m_nProj, m_gdApp, m_editorAxisRef.Text) != null);
			if (!m_bSuppressMappingChanged)
			{
				if (MappingChanged != null)
				{
					MappingChanged(this, e);
				}
			}
		}

		private void m_btInputAssistant_Click(object sender, EventArgs e)
		{
			try
			{
				string stSelected = IntelliH.InvokeInputAssistant(m_nProj, m_gdApp, m_editorAxisRef.InputAssistantCategories, this);
				// A null or empty result leaves the text unchanged.
				if (!String.IsNullOrEmpty(stSelected))
				{
					IntelliH.SetText(m_editorAxisRef, stSelected);
				}
			}
			catch (Exception)
			{
			}
		}

		private void m_llbDrive_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OH.OpenDriveEditor(m_nProj, m_gdApp, m_editorAxisRef.Text);
		}

		private void AxisMapping_DragEnter(object sender, DragEventArgs e)
		{
			// Starts at None so that any drag which does not yield a matching object is refused.
			e.Effect = DragDropEffects.None;
			if (DD.GetObjectFromDragData(OH.IsAxisDevice, m_nProj, m_gdApp, e.Data) != null)
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void AxisMapping_DragDrop(object sender, DragEventArgs e)
		{
			IMetaObjectStub stub = DD.GetObjectFromDragData(OH.IsAxisDevice, m_nProj, m_gdApp, e.Data);
			if (stub != null)
			{
				IntelliH.SetText(m_editorAxisRef, stub.Name);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AxisMapping));
			this.m_lbAxisName = new Label();
			this.m_btInputAssistant = new Button();
			this.m_layout = new TableLayoutPanel();
			this.m_llbDrive = new LinkLabel();
			this.m_panelInput = new Panel();
			this.m_ep = new ErrorProvider(this.components);
			this.m_layout.SuspendLayout();
			((ISupportInitialize)(this.m_ep)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lbAxisName
			// 
			resources.ApplyResources(this.m_lbAxisName, "m_lbAxisName");
			this.m_lbAxisName.Name = "m_lbAxisName";
			// 
			// m_btInputAssistant
			// 
			resources.ApplyResources(this.m_btInputAssistant, "m_btInputAssistant");
			this.m_btInputAssistant.Name = "m_btInputAssistant";
			this.m_btInputAssistant.UseVisualStyleBackColor = true;
			this.m_btInputAssistant.Click += new EventHandler(this.m_btInputAssistant_Click);
			// 
			// m_layout
			// 
			resources.ApplyResources(this.m_layout, "m_layout");
			this.m_layout.Controls.Add(this.m_lbAxisName, 0, 0);
			this.m_layout.Controls.Add(this.m_llbDrive, 1, 0);
			this.m_layout.Controls.Add(this.m_panelInput, 2, 0);
			this.m_layout.Name = "m_layout";
			// 
			// m_llbDrive
			// 
			resources.ApplyResources(this.m_llbDrive, "m_llbDrive");
			this.m_llbDrive.Name = "m_llbDrive";
			this.m_llbDrive.TabStop = true;
			this.m_llbDrive.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_llbDrive_LinkClicked);
			// 
			// m_panelInput
			// 
			resources.ApplyResources(this.m_panelInput, "m_panelInput");
			this.m_panelInput.BackColor = SystemColors.Window;
			this.m_panelInput.BorderStyle = BorderStyle.Fixed3D;
			this.m_panelInput.ForeColor = SystemColors.ControlText;
			this.m_ep.SetIconAlignment(this.m_panelInput, ((ErrorIconAlignment)(resources.GetObject("m_panelInput.IconAlignment"))));
			this.m_panelInput.Name = "m_panelInput";
			// 
			// m_ep
			// 
			this.m_ep.ContainerControl = this;
			// 
			// AxisMapping
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this.m_btInputAssistant);
			this.Controls.Add(this.m_layout);
			this.Name = "AxisMapping";
			this.DragDrop += new DragEventHandler(this.AxisMapping_DragDrop);
			this.DragEnter += new DragEventHandler(this.AxisMapping_DragEnter);
			this.m_layout.ResumeLayout(false);
			this.m_layout.PerformLayout();
			((ISupportInitialize)(this.m_ep)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}

	internal static class DD
	{
		/// <summary>
		/// Returns the dragged object only when it comes from this process and this project, is the
		/// only dragged object, satisfies pred, and has the same root device as the application;
		/// otherwise it returns null.
		/// </summary>
		public static IMetaObjectStub GetObjectFromDragData(Predicate<IMetaObjectStub> pred, Int32 nProj, Guid gdApp, IDataObject data)
		{
			if (!data.GetDataPresent("NavigatorDragData"))
			{
				return null;
			}
			INavigatorDragData ndd = LoadNavigatorDragData((byte[])data.GetData("NavigatorDragData"));
			if (ndd != null)
			{
				if (ndd.SourceProcessHandle == Process.GetCurrentProcess().Id
					&& ndd.SourceProjectHandle == nProj
					&& ndd.ObjectGuids.Length == 1
					)
				{
					IMetaObjectStub stub = OH.GetStub(nProj, ndd.ObjectGuids[0]);
					if (pred(stub)
						&& OH.FindRootDevice(stub) == OH.FindRootDevice(OH.GetStub(nProj, gdApp))
						)
					{
						return stub;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Deserializes the bytes with a binary archive reader and returns null when the loaded
		/// object is not navigator drag data.
		/// </summary>
		private static INavigatorDragData LoadNavigatorDragData(byte[] data)
		{
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
			{
				IArchiveReader reader = APEnvironment.CreateBinaryArchiveReader();
				reader.Initialize(ms);
				return reader.Load() as INavigatorDragData;
			}
		}
	}
}
