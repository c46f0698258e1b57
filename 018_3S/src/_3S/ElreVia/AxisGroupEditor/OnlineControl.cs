/*
 * Shows live values of an axis group. At the top are the group state, previous state, license
 * state and error id and text; below them is one OnlineAxisControl row per mapped axis. Init
 * subscribes to the login and logout events and creates variable watches if a login is already
 * active. The watch callbacks write into the read-only text boxes. Watches are created after login
 * and released before logout, on a repeated Init and on Dispose. Axis rows list the main
 * kinematics mappings followed by the tool kinematics mappings, paired with axis names by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AxisGroupEditor
{
	public class OnlineControl : UserControl
	{
		private IAppOnlineState m_onlineState;
		/// <summary>
		/// Returns the axis group object. Every call in this class passes false.
		/// </summary>
		private Func<bool, IAxisGroupObject> m_getObj;
		private Guid m_gdApp;

		/// <summary>
		/// Watches for the current login. The field is null while no watches exist, and
		/// ReleaseWatches relies on that.
		/// </summary>
		private IList<IOnlineVarRef> m_watches;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label m_lbGroupState;
		private System.Windows.Forms.TextBox m_tbGroupState;
		private System.Windows.Forms.TextBox m_tbPrevGroupState;
		private System.Windows.Forms.Label m_lbPrevGroupState;
		private System.Windows.Forms.TextBox m_tbLicenseState;
		private System.Windows.Forms.Label m_lbLicenseState;
		private System.Windows.Forms.TextBox m_tbGroupErrorId;
		private System.Windows.Forms.Label m_lbGroupError;
		private System.Windows.Forms.TextBox m_tbGroupErrorText;
		private System.Windows.Forms.TableLayoutPanel m_layoutAxes;

		public OnlineControl()
		{
			InitializeComponent();
		}

		public void Init(IAppOnlineState onlineState, Func<bool, IAxisGroupObject> getObj, IList<string> axisNames)
		{
			// Releasing old watches and unsubscribing from the previous online state first lets
			// Init run again without keeping stale watches or adding duplicate handlers.
			if (m_watches != null)
			{
				ReleaseWatches();
			}

			if (m_onlineState != null)
			{
				m_onlineState.AfterLogin -= OnAfterLogin;
				m_onlineState.BeforeLogout -= OnBeforeLogout;
			}
			m_onlineState = onlineState;
			m_onlineState.AfterLogin += OnAfterLogin;
			m_onlineState.BeforeLogout += OnBeforeLogout;


			m_getObj = getObj;
			IAxisGroupObject obj = m_getObj(false);

			// The parent object's Guid serves as the application Guid for the watches and the axis
			// rows.
			m_gdApp = obj.MetaObject.ParentObjectGuid;

			if (m_onlineState.IsLoggedIn)
			{
				CreateWatches();
			}

			m_layoutAxes.SuspendLayout();
			m_layoutAxes.RowCount = 0;
			m_layoutAxes.RowStyles.Clear();
			// Old rows are disposed before the table is cleared, because ControlCollection.Clear
			// only detaches controls.
			for (int c = m_layoutAxes.Controls.Count - 1; c >= 0; --c)
			{
				m_layoutAxes.Controls[c].Dispose();
			}
			m_layoutAxes.Controls.Clear();
			IList<string> mnn = GetAxisMappings(obj);
			int nRowCount = mnn.Count;
			m_layoutAxes.RowCount = nRowCount;
			for (int i = 0; i < nRowCount; ++i)
			{
				// If there are more mappings than names, the extra rows are labelled "???". For
				// example, with 4 mappings and 3 names, row 3 is labelled "???".
				string stAxisName = (i < axisNames.Count) ? axisNames[i] : "???";
				var oac = new OnlineAxisControl();
				oac.Init(onlineState, m_gdApp, stAxisName, mnn[i]);
				// Each row's height is fixed to the height of its axis control.
				RowStyle rs = new RowStyle(SizeType.Absolute, oac.Height);
				m_layoutAxes.RowStyles.Add(rs);
				m_layoutAxes.Controls.Add(oac, 0, i);
			}
			m_layoutAxes.ResumeLayout();
		}

		private static IList<string> GetAxisMappings(IAxisGroupObject obj)
		{
			// A missing kinematics contributes an empty list. For example, 3 main and no tool
			// mappings give 3 entries, and 3 main and 1 tool give 4.
			IList<string> mainKin;
			if (obj.MainKinematics == null)
			{
				var l = new List<string>();
				mainKin = l;
			}
			else
			{
				mainKin = obj.MainKinematics.AxisMapping;
			}
			IList<string> toolKin;
			if (obj.ToolKinematics == null)
			{
				var l = new List<string>();
				toolKin = l;
			}
			else
			{
				toolKin = obj.ToolKinematics.AxisMapping;
			}
			return Fun.ToList<string>(Fun.Join<string>(new IEnumerable<string>[] { mainKin, toolKin }));
		}

		protected override void Dispose(bool disposing)
		{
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

		private void OnAfterLogin(object sender, EventArgs e)
		{
			CreateWatches();
		}

		private void CreateWatches()
		{
			var relevantVariables = new System.Collections.Generic.List<System.Tuple<string, OnlineVarRefEventHandler>>();
			
			relevantVariables.Add(CCC("m_plcopen_state", OnGroupStateChanged));
			relevantVariables.Add(CCC("m_plcopen_state_prev", OnPreviousGroupStateChanged));
			relevantVariables.Add(CCC("m_license_state", OnLicenseStateChanged));

			// From profile version 4.17 on, the error id and header are read from different
			// variable paths than before. The same handlers receive them in both cases.
			if (APEnvironment.SoftMotionProfileMgr.CurrentVersion >= new Version(4, 17, 0, 0))
			{
				relevantVariables.Add(CCC("m_group_err_ctx.id", OnGroupErrorIdChanged));
				relevantVariables.Add(CCC("m_group_err_strings.header", OnGroupErrorTextChanged));
			}
			else
			{
				relevantVariables.Add(CCC("m_group_error", OnGroupErrorIdChanged));
				relevantVariables.Add(CCC("m_stgroup_error", OnGroupErrorTextChanged));
			}

			string stContext;

			IAxisGroupObject obj = m_getObj(false);
			// Variable paths are resolved against the FB instance name when the object provides
			// one, and against the object's name otherwise.
			if (obj is IAxisGroupObject3)
			{
				stContext = ((IAxisGroupObject3)obj).FBInstanceName;
			}
			else
			{
				stContext = obj.MetaObject.Name;
			}

			m_watches = Watch.Create(relevantVariables, m_gdApp, stContext);
		}

		private static Tuple<string, OnlineVarRefEventHandler> CCC(string st, OnlineVarRefEventHandler ovreh)
		{
			return Tuple.Create(st, ovreh);
		}

		private void OnGroupStateChanged(IOnlineVarRef varRef)
		{
			m_tbGroupState.Text = Watch.EnumToString(varRef);
		}

		private void OnPreviousGroupStateChanged(IOnlineVarRef varRef)
		{
			m_tbPrevGroupState.Text = Watch.EnumToString(varRef);
		}

		private void OnLicenseStateChanged(IOnlineVarRef varRef)
		{
			m_tbLicenseState.Text = Watch.EnumToString(varRef);
		}

		private void OnGroupErrorIdChanged(IOnlineVarRef varRef)
		{
			m_tbGroupErrorId.Text = Watch.EnumToString(varRef);
		}

		private void OnGroupErrorTextChanged(IOnlineVarRef varRef)
		{
			// The error text is formatted with AnyToString, while the other fields go through
			// EnumToString.
			m_tbGroupErrorText.Text = Watch.AnyToString(varRef);
		}

		private void ReleaseWatches()
		{
			if (m_watches != null)
			{
				Watch.Release(m_watches);
				m_watches = null;
			}
		}

		private void OnBeforeLogout(object sender, EventArgs e)
		{
			ReleaseWatches();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineControl));
			this.m_lbGroupState = new System.Windows.Forms.Label();
			this.m_tbGroupState = new System.Windows.Forms.TextBox();
			this.m_tbPrevGroupState = new System.Windows.Forms.TextBox();
			this.m_lbPrevGroupState = new System.Windows.Forms.Label();
			this.m_tbLicenseState = new System.Windows.Forms.TextBox();
			this.m_lbLicenseState = new System.Windows.Forms.Label();
			this.m_tbGroupErrorId = new System.Windows.Forms.TextBox();
			this.m_lbGroupError = new System.Windows.Forms.Label();
			this.m_tbGroupErrorText = new System.Windows.Forms.TextBox();
			this.m_layoutAxes = new System.Windows.Forms.TableLayoutPanel();
			this.SuspendLayout();
			// 
			// m_lbGroupState
			// 
			resources.ApplyResources(this.m_lbGroupState, "m_lbGroupState");
			this.m_lbGroupState.Name = "m_lbGroupState";
			// 
			// m_tbGroupState
			// 
			resources.ApplyResources(this.m_tbGroupState, "m_tbGroupState");
			this.m_tbGroupState.Name = "m_tbGroupState";
			this.m_tbGroupState.ReadOnly = true;
			// 
			// m_tbPrevGroupState
			// 
			resources.ApplyResources(this.m_tbPrevGroupState, "m_tbPrevGroupState");
			this.m_tbPrevGroupState.Name = "m_tbPrevGroupState";
			this.m_tbPrevGroupState.ReadOnly = true;
			// 
			// m_lbPrevGroupState
			// 
			resources.ApplyResources(this.m_lbPrevGroupState, "m_lbPrevGroupState");
			this.m_lbPrevGroupState.Name = "m_lbPrevGroupState";
			// 
			// m_tbLicenseState
			// 
			resources.ApplyResources(this.m_tbLicenseState, "m_tbLicenseState");
			this.m_tbLicenseState.Name = "m_tbLicenseState";
			this.m_tbLicenseState.ReadOnly = true;
			// 
			// m_lbLicenseState
			// 
			resources.ApplyResources(this.m_lbLicenseState, "m_lbLicenseState");
			this.m_lbLicenseState.Name = "m_lbLicenseState";
			// 
			// m_tbGroupErrorId
			// 
			resources.ApplyResources(this.m_tbGroupErrorId, "m_tbGroupErrorId");
			this.m_tbGroupErrorId.Name = "m_tbGroupErrorId";
			this.m_tbGroupErrorId.ReadOnly = true;
			// 
			// m_lbGroupError
			// 
			resources.ApplyResources(this.m_lbGroupError, "m_lbGroupError");
			this.m_lbGroupError.Name = "m_lbGroupError";
			// 
			// m_tbGroupErrorText
			// 
			resources.ApplyResources(this.m_tbGroupErrorText, "m_tbGroupErrorText");
			this.m_tbGroupErrorText.Name = "m_tbGroupErrorText";
			this.m_tbGroupErrorText.ReadOnly = true;
			// 
			// m_layoutAxes
			// 
			resources.ApplyResources(this.m_layoutAxes, "m_layoutAxes");
			this.m_layoutAxes.Name = "m_layoutAxes";
			// 
			// OnlineControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.m_layoutAxes);
			this.Controls.Add(this.m_tbGroupErrorText);
			this.Controls.Add(this.m_tbGroupErrorId);
			this.Controls.Add(this.m_lbGroupError);
			this.Controls.Add(this.m_tbLicenseState);
			this.Controls.Add(this.m_lbLicenseState);
			this.Controls.Add(this.m_tbPrevGroupState);
			this.Controls.Add(this.m_lbPrevGroupState);
			this.Controls.Add(this.m_tbGroupState);
			this.Controls.Add(this.m_lbGroupState);
			this.Name = "OnlineControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
