using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// Lets the user pick one of the kinematics function blocks found for the application, or
	/// none; OK with nothing picked means no kinematics.
	/// </summary>
	internal class KinematicsSelector : Form
	{
		private readonly ListBox m_lbKinematics = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		private IList<KinematicFB> m_kinematics = new List<KinematicFB>();

		public KinematicsSelector()
		{
			Text = Strings.KinematicsSelector_Title;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ClientSize = new System.Drawing.Size(360, 260);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			var btCancel = new Button { Text = Strings.Button_Cancel, DialogResult = DialogResult.Cancel };
			var btOK = new Button { Text = Strings.Button_OK, DialogResult = DialogResult.OK };
			buttons.Controls.Add(btCancel);
			buttons.Controls.Add(btOK);
			Controls.Add(m_lbKinematics);
			Controls.Add(buttons);
			AcceptButton = btOK;
			CancelButton = btCancel;
			m_lbKinematics.DoubleClick += (s, e) => { if (m_lbKinematics.SelectedIndex > 0) { DialogResult = DialogResult.OK; } };
		}

		/// <summary>
		/// Lists "(none)" first, then the blocks by their names as the application refers to them.
		/// </summary>
		public void Init(int nProj, Guid gdApp, IEnumerable<KinematicFB> kinematics)
		{
			m_kinematics = kinematics.ToList();
			m_lbKinematics.Items.Clear();
			m_lbKinematics.Items.Add(Strings.KinematicsSelector_None);
			foreach (KinematicFB kfb in m_kinematics)
			{
				m_lbKinematics.Items.Add(kfb.GetQualifiedName(nProj, gdApp));
			}
			m_lbKinematics.SelectedIndex = 0;
		}

		/// <summary>
		/// The chosen block, null for "(none)".
		/// </summary>
		public KinematicFB KinematicFunctionBlock
		{
			get { return m_lbKinematics.SelectedIndex > 0 ? m_kinematics[m_lbKinematics.SelectedIndex - 1] : null; }
		}
	}
}
