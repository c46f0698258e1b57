/*
 * Shows one AxisMapping row per axis name, stacked top to bottom, and keeps the kinematics
 * config's AxisMapping list in step with those rows. A row's index in Controls is its Id, and
 * GetSelection, Select, Mark, Unmark and UndoableReplace use that index as the position Id. The
 * rows therefore have to stay in the order they were created. Init has to run before any edit,
 * because OnAxisMappingChanged calls the config getter that Init stores.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using _3S.ElreVia.Core;

using _3S.ElreVia.AxisGroupObject;

#endregion

namespace _3S.ElreVia.AxisGroupEditor
{
	public class Mapping : UserControl, I3SControl
	{
		/// <summary>
		/// Called with true before a changed mapping is written back and with false for reads. A
		/// null result from the true call makes the edit revert.
		/// </summary>
		private Func<bool, IKinematicsConfig> m_getKinConfig;

		private System.ComponentModel.IContainer components = null;

		public Mapping()
		{
			InitializeComponent();
		}

		public event EventHandler ConfigChanged;

		public void Init(int nProj, Guid gdApp, Func<bool, IKinematicsConfig> getKinConfig, IList<string> axisNames)
		{
			if (getKinConfig == null)
			{
				throw new ArgumentNullException();
			}
			m_getKinConfig = getKinConfig;
			SuspendLayout();
			Controls.Clear();
			// If the config holds fewer mappings than there are axes, the extra rows get an empty
			// mapping. For example, with 3 axes and 2 mappings, row 2 gets "".
			IList<string> sa = m_getKinConfig(false).AxisMapping;
			int nRowCount = axisNames.Count;
			for (uint i = 0; i < nRowCount; ++i)
			{
				string axisName = axisNames[(int)i];
				string mapping = i < sa.Count ? sa[(int)i] : "";
				var map = new AxisMapping();
				map.Init(nProj, gdApp, axisName, i, mapping);
				map.MappingChanged += OnAxisMappingChanged;
				// Each row starts at the Bottom of the previous row, so the rows stack without
				// gaps. The first row starts at 0.
				int nTop = 0;
				if (Controls.Count > 0)
				{
					nTop = Controls[Controls.Count - 1].Bottom;
				}
				map.Top = nTop;
				Controls.Add(map);
			}
			ResumeLayout();
		}

		public IAxisGroupPosition GetSelection(AxisGroupPositionPart part, out int nLength)
		{
			// Finds the row that contains the active control and turns that row's selection into a
			// position whose Id is the row index. If focus is in no row, the method returns null
			// with length 0.
			Control ctrl = ActiveControl;
			for (int n = Controls.Count, i = 0; i < n; ++i)
			{
				var map = (AxisMapping)Controls[i];
				if (H.ContainsControl(map, ctrl))
				{
					return APEnvironment.CreateAxisGroupPositionHelper().Create(part, (uint)i, map.GetSelection(out nLength));
				}
			}
			nLength = 0;
			return null;
		}

		public void Select(IAxisGroupPosition agp, int nLength, out Control selectedControl)
		{
			AxisMapping map = FindMapping(agp.Id);
			if (map != null)
			{
				map.Focus();
				map.Select(agp.Column, nLength);
				selectedControl = map;
			}
			else
			{
				selectedControl = this;
			}
		}

		private AxisMapping FindMapping(uint Id)
		{
			// Id is unsigned, so only the upper bound limits it. An out-of-range Id gives null,
			// and then Mark, Unmark and UndoableReplace do nothing, while Select reports this
			// control as the one selected.
			if (0U <= Id && Id < Controls.Count)
			{
				return (AxisMapping)Controls[(int)Id];
			}
			return null;
		}

		public void Mark(IAxisGroupPosition agp, int nLength, Guid gdCategory, _3S.ElreVia.Core.Messages.IMessage msg)
		{
			AxisMapping map = FindMapping(agp.Id);
			if (map != null)
			{
				map.Mark(agp.Column, nLength, gdCategory, msg);
			}
		}

		public void Unmark(IAxisGroupPosition agp, int nLength, Guid gdCategory, _3S.ElreVia.Core.Messages.IMessage msg)
		{
			AxisMapping map = FindMapping(agp.Id);
			if (map != null)
			{
				map.Unmark(agp.Column, nLength, gdCategory, msg);
			}
		}

		public void UnmarkAll(Guid gdCategory)
		{
			foreach (AxisMapping map in Controls)
			{
				map.UnmarkAll(gdCategory);
			}
		}

		public bool UndoableReplace(IAxisGroupPositionHelper ph, IAxisGroupPosition agp, int nLength, string stReplacement)
		{
			AxisMapping map = FindMapping(agp.Id);
			return map != null && map.Replace(ph, (int)agp.Column, nLength, stReplacement);
		}

		public void SetReadOnly(bool bReadOnly)
		{
			foreach (AxisMapping map in Controls)
			{
				map.SetReadOnly(bReadOnly);
			}
		}

		private void RaiseChanged()
		{
			if (ConfigChanged != null)
			{
				ConfigChanged(this, EventArgs.Empty);
			}
		}

		private void OnAxisMappingChanged(object sender, EventArgs e)
		{
			// If no writable config is available, the edited row is reset to the stored mapping
			// and the edit is lost. Otherwise the whole list is rebuilt and ConfigChanged is
			// raised.
			IKinematicsConfig cfg = m_getKinConfig(true);
			if (cfg == null)
			{
				IList<string> sa = m_getKinConfig(false).AxisMapping;
				var map = (AxisMapping)sender;
				string mapping = map.Id < sa.Count ? sa[(int)map.Id] : "";
				map.SetMapping(mapping);
			}
			else
			{
				IList<string> mp = cfg.AxisMapping;
				// Clearing the list and re-adding every row in order keeps its length equal to the
				// row count. Extra entries the config held are dropped.
				mp.Clear();
				foreach (Control ctrl in Controls)
				{
					var map = (AxisMapping)ctrl;
					mp.Add(map.Mapping);
				}
				RaiseChanged();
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mapping));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Name = "Mapping";
			this.ResumeLayout(false);
		}
	}
}
