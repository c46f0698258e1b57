/*
 * Shows one axis as a row with its name, a link to its drive, and two read-only boxes filled from
 * live variable watches. Init stores the online state, the application and the drive name, then
 * subscribes to login and logout so that watches are created on each login and released before
 * each logout. CreateWatches registers two variables, and each watch calls a handler that writes
 * the formatted value into its text box. Dispose unsubscribes first and then releases any
 * remaining watches.
 */
#region Using directives

using System;
using System.Windows.Forms;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Objects;

#endregion

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// Shows the live position and state of one axis's drive. Watches exist only while the
	/// application is logged in.
	/// </summary>
	public class OnlineAxisControl : UserControl
	{
		private IAppOnlineState m_onlineState;
		private Guid m_gdApp;

		private string m_stDriveName;
		/// <summary>
		/// Null while no watches are held. CreateWatches sets it and ReleaseWatches clears it.
		/// </summary>
		private System.Collections.Generic.IList<IOnlineVarRef> m_watches;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label m_lbAxisName;
		private System.Windows.Forms.TextBox m_tbAxisPosition;
		private System.Windows.Forms.Label m_lbPosition;
		private System.Windows.Forms.Label m_lbAxisState;
		private System.Windows.Forms.TextBox m_tbAxisState;
		private System.Windows.Forms.LinkLabel m_llbDriveName;
		private System.Windows.Forms.TableLayoutPanel m_layoutNames;

		public OnlineAxisControl()
		{
			InitializeComponent();

			m_watches = null;
		}

		public void Init(IAppOnlineState onlineState, Guid gdApp, string stAxisName, string stDriveName)
		{
			m_onlineState = onlineState;
			m_gdApp = gdApp;

			m_stDriveName = stDriveName;

			m_lbAxisName.Text = stAxisName;
			// The drive name appears in parentheses, so "D1" becomes "(D1)".
			m_llbDriveName.Text = string.Format("({0})", m_stDriveName);

			// The handlers are added before the IsLoggedIn check, so a login after Init still
			// creates watches.
			m_onlineState.AfterLogin += OnAfterLogin;
			m_onlineState.BeforeLogout += OnBeforeLogout;

			// Already logged in means AfterLogin will not fire for this session, so the watches
			// are created now.
			if (m_onlineState.IsLoggedIn)
			{
				CreateWatches();
			}
		}

		private void OnAfterLogin(object sender, EventArgs e)
		{
			CreateWatches();
		}

		private void OnBeforeLogout(object sender, EventArgs e)
		{
			ReleaseWatches();
		}

		protected override void Dispose(bool disposing)
		{
			// The handlers are removed first, so a later login or logout cannot create watches on
			// a disposed control. This and releasing the watches run whether or not disposing is
			// true.
			if (m_onlineState != null)
			{
				m_onlineState.AfterLogin -= OnAfterLogin;
				m_onlineState.BeforeLogout -= OnBeforeLogout;
				m_onlineState = null;
			}

			if (m_watches != null)
			{
				ReleaseWatches();
			}

			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void CreateWatches()
		{
			var relevantVariables = new System.Collections.Generic.List<System.Tuple<string, OnlineVarRefEventHandler>>();

			// Each pair links a variable name to the handler that receives its updates.
			// Watch.Create takes the whole list at once.
			relevantVariables.Add(CCC("fActPosition", OnAxisPosChanged));
			relevantVariables.Add(CCC("naxisstate", OnAxisStateChanged));

			// The variables are resolved with the drive name as their context.
			m_watches = Watch.Create(relevantVariables, m_gdApp, m_stDriveName);
		}

		/// <summary>
		/// Builds one name and handler pair for the watch list.
		/// </summary>
		private static Tuple<string, OnlineVarRefEventHandler> CCC(string st, OnlineVarRefEventHandler ovreh)
		{
			return Tuple.Create(st, ovreh);
		}

		private void ReleaseWatches()
		{
			if (m_watches != null)
			{
				Watch.Release(m_watches);
				// Cleared after release, so a later logout or Dispose does not release the same
				// list again.
				m_watches = null;
			}
		}

		private void OnAxisPosChanged(IOnlineVarRef varRef)
		{
			// The position is formatted as a real number, and the state below is shown as enum
			// text.
			m_tbAxisPosition.Text = Watch.LREALToString(varRef);
		}

		private void OnAxisStateChanged(IOnlineVarRef varRef)
		{
			m_tbAxisState.Text = Watch.EnumToString(varRef);
		}

		private void m_llbDriveName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			IProject project = APEnvironment.Engine.Projects.PrimaryProject;
			// Nothing opens when no primary project is loaded.
			if (project == null)
				return;
			// Opens the editor for this row's drive within the primary project and this control's
			// application.
			OH.OpenDriveEditor(project.Handle, m_gdApp, m_stDriveName);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineAxisControl));
			this.m_lbAxisName = new System.Windows.Forms.Label();
			this.m_tbAxisPosition = new System.Windows.Forms.TextBox();
			this.m_lbPosition = new System.Windows.Forms.Label();
			this.m_lbAxisState = new System.Windows.Forms.Label();
			this.m_tbAxisState = new System.Windows.Forms.TextBox();
			this.m_llbDriveName = new System.Windows.Forms.LinkLabel();
			this.m_layoutNames = new System.Windows.Forms.TableLayoutPanel();
			this.m_layoutNames.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lbAxisName
			// 
			resources.ApplyResources(this.m_lbAxisName, "m_lbAxisName");
			this.m_lbAxisName.Name = "m_lbAxisName";
			// 
			// m_tbAxisPosition
			// 
			resources.ApplyResources(this.m_tbAxisPosition, "m_tbAxisPosition");
			this.m_tbAxisPosition.Name = "m_tbAxisPosition";
			this.m_tbAxisPosition.ReadOnly = true;
			// 
			// m_lbPosition
			// 
			resources.ApplyResources(this.m_lbPosition, "m_lbPosition");
			this.m_lbPosition.Name = "m_lbPosition";
			// 
			// m_lbAxisState
			// 
			resources.ApplyResources(this.m_lbAxisState, "m_lbAxisState");
			this.m_lbAxisState.Name = "m_lbAxisState";
			// 
			// m_tbAxisState
			// 
			resources.ApplyResources(this.m_tbAxisState, "m_tbAxisState");
			this.m_tbAxisState.Name = "m_tbAxisState";
			this.m_tbAxisState.ReadOnly = true;
			// 
			// m_llbDriveName
			// 
			resources.ApplyResources(this.m_llbDriveName, "m_llbDriveName");
			this.m_llbDriveName.Name = "m_llbDriveName";
			this.m_llbDriveName.TabStop = true;
			this.m_llbDriveName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_llbDriveName_LinkClicked);
			// 
			// m_layoutNames
			// 
			resources.ApplyResources(this.m_layoutNames, "m_layoutNames");
			this.m_layoutNames.Controls.Add(this.m_lbAxisName, 0, 0);
			this.m_layoutNames.Controls.Add(this.m_llbDriveName, 1, 0);
			this.m_layoutNames.Name = "m_layoutNames";
			// 
			// OnlineAxisControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.m_lbAxisState);
			this.Controls.Add(this.m_tbAxisState);
			this.Controls.Add(this.m_lbPosition);
			this.Controls.Add(this.m_tbAxisPosition);
			this.Controls.Add(this.m_layoutNames);
			this.Name = "OnlineAxisControl";
			this.m_layoutNames.ResumeLayout(false);
			this.m_layoutNames.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
