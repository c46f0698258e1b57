/*
 * Shows live axis data for a motion device in a monitoring table, text boxes, an error indicator
 * and a linear or rotary drive graphic. Initialize must be called once after construction: it
 * stores the device context, builds the table, hooks an AppStateWatcher, seeds the drive limits
 * from host parameters and then runs the login or logout handler that matches the current state.
 * On login a fixed set of online watches is created, and each watch callback writes one value into
 * the display. On logout the watches are released, and both transitions are re-raised as
 * AfterLogin and AfterLogout. The m_ovrs list holds the live watches shared by suspend, resume,
 * release and Dispose.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Application;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
	internal partial class OnlineControl : UserControl
	{
		public delegate void AppStateEventHandler(object sender, EventArgs e);
		public event AppStateEventHandler AfterLogin;
		public event AppStateEventHandler AfterLogout;

		/// <summary>
		/// Null until Initialize runs; GetParameter and CreateWatches dereference it, so
		/// UpdateDriveType called before Initialize throws.
		/// </summary>
		private ISMDeviceContext	m_smc				= null;
		private AppStateWatcher		m_appStateWatcher	= null;
		private bool				m_bLinear			= false;
		private bool				m_bRotary			= false;
		/// <summary>
		/// Set by the login and logout handlers; the period and software-limit callbacks apply a
		/// value only while this is true.
		/// </summary>
		private bool				bApplLoggedIn;
		
		/// <summary>
		/// Holds the watches made by CreateWatches; ReleaseWatches hands them back and empties the
		/// list.
		/// </summary>
		List<IOnlineVarRef>			m_ovrs				= new List<IOnlineVarRef>();
		/// <summary>
		/// When true, the control is hidden at start and whenever logged out, and shown while
		/// logged in.
		/// </summary>
		private bool				m_bOnlyVisibleWhenOnline;

		public OnlineControl()
		{
			InitializeComponent();
		}
		
		public void Initialize(ISMDeviceContext smc, bool bOnlyVisibleWhenOnline)
		{
			m_smc = smc;
			m_bOnlyVisibleWhenOnline = bOnlyVisibleWhenOnline;
			// The table must exist before any watch callback runs, because SetTableEntry casts the
			// grid's DataSource to DataTable and indexes its rows.
			InitializeMonitoringTable();

			m_appStateWatcher = new AppStateWatcher(smc);
			m_appStateWatcher.AfterLogin += new AppStateWatcher.AppStateEventHandler(OnAfterLogin);
			m_appStateWatcher.AfterLogout += new AppStateWatcher.AppStateEventHandler(OnAfterLogout);
			if (bOnlyVisibleWhenOnline)
			{
				this.Visible = false;
			}

			// Seeds the offline drive values from host parameters; a setter whose check fails
			// leaves the drive's current value as it is.
			RotaryPeriod = GetParameter(DeviceParameter.POSITIONPERIOD);
			LinearStartPos = GetParameter(DeviceParameter.SWLIMITNEGATIVE);
			LinearEndPos = GetParameter(DeviceParameter.SWLIMITPOSITIVE);
			
			// MOVEMENTTYPE "1" shows the linear drive and "0" the rotary drive; any other value,
			// or a missing parameter, hides both.
			ShowLinearDrive = GetParameter(DeviceParameter.MOVEMENTTYPE).Equals("1");
			ShowRotaryDrive = GetParameter(DeviceParameter.MOVEMENTTYPE).Equals("0");

			// Runs the matching handler once so the visibility, the watches and the flag reflect
			// the current state without waiting for an event.
			if (m_appStateWatcher.IsLoggedIn())
				OnAfterLogin(this, EventArgs.Empty);
			else
				OnAfterLogout(this, EventArgs.Empty);
		}

		/// <summary>
		/// Reads the value through the device connector's host parameter set, returning an empty
		/// string when there is no connector or no such parameter.
		/// </summary>
		private string GetParameter(long ParamID)
		{
			IConnector conn = m_smc.GetConnector(false);
			if (conn != null)
			{
				IParameter param = conn.HostParameterSet.GetParameter(ParamID);
				if (param != null)
				{
					return param.Value;
				}
			}

			return "";
		}

		public void UpdateDriveType()
		{
			ShowLinearDrive = GetParameter(DeviceParameter.MOVEMENTTYPE).Equals("1");
			ShowRotaryDrive = GetParameter(DeviceParameter.MOVEMENTTYPE).Equals("0");
		}

		public bool ShowLinearDrive
		{
			set
			{
				m_bLinear = value;
				pbLinearDrive.Visible = m_bLinear;
			}
		}

		public bool ShowRotaryDrive
		{
			set
			{
				m_bRotary = value;
				pbRotaryDrive.Visible = m_bRotary;
			}
		}

		public void SuspendWatches()
		{
			// Query and Watches suspended
			OCH.SuspendWatches(m_ovrs);
		}

		public void ResumeWatches()
		{
			OCH.ResumeWatches(m_ovrs);
		}

		/// <summary>
		/// The flag is set before the watches are created, so limit callbacks from the new watches
		/// pass their bApplLoggedIn check.
		/// </summary>
		private void OnAfterLogin(object sender, EventArgs e)
		{
			bApplLoggedIn = true;
			CreateWatches();
			if (m_bOnlyVisibleWhenOnline)
			{
				this.Visible = true;
			}
			AfterLogin?.Invoke(this, EventArgs.Empty);
		}

		private void OnAfterLogout(object sender, EventArgs e)
		{
			if (m_bOnlyVisibleWhenOnline)
			{
				this.Visible = false;
			}
			bApplLoggedIn = false;
			ReleaseWatches();
			AfterLogout?.Invoke(this, EventArgs.Empty);
		}

		private void CreateWatches()
		{
			// Check if already watches are created...
			ReleaseWatches();

			// Each entry pairs a variable name with the handler that shows its value; the name is
			// passed along with the device's name.
			List<Tuple<string, OnlineVarRefEventHandler>> watchDefinitions =
						new List<Tuple<string, OnlineVarRefEventHandler>>{
					Tuple.Create<string, OnlineVarRefEventHandler>("fSetPosition", OnSetPosChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("fActPosition", OnActPosChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("fSetVelocity", OnSetVelChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("fActVelocity", OnActVelChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("fSetAcceleration", OnSetAccChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("fActAcceleration", OnActAccChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("fSetTorque", OnSetTorqueChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("fActTorque", OnActTorqueChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("nAxisState", OnAxisStateChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("wCommunicationState", OnComStateChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("bError", OnErrorChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("dwErrorID", OnErrorIDChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("fbeFBError[0].wID", OnFBErrorChanged),
                    Tuple.Create<string, OnlineVarRefEventHandler>("uiDriveInterfaceError", OnDriveInterfaceErrorChanged),
                    Tuple.Create<string, OnlineVarRefEventHandler>("strDriveInterfaceError", OnDriveInterfaceErrorStrChanged),
					Tuple.Create<string, OnlineVarRefEventHandler>("fPositionPeriod", OnModuloValueChanged),
                    Tuple.Create<string, OnlineVarRefEventHandler>("fSWLimitNegative", OnSWLimitNegativeChanged),
                    Tuple.Create<string, OnlineVarRefEventHandler>("fSWLimitPositive", OnSWLimitPositiveChanged),
            };

            IDeviceObject smDevice = m_smc.GetDevice(false);
			// Without a device object no watches are created and m_ovrs stays empty.
			if (smDevice != null)
			{
				m_ovrs.AddRange(OCH.CreateWatches(watchDefinitions, m_smc, smDevice.MetaObject.Name));
			}
		}

		private void ReleaseWatches()
		{
			OCH.ReleaseWatches(m_ovrs);
            m_ovrs.Clear();
        }

        /// <summary>
        /// Writes a watched value into the monitoring table and returns it. Rows are 0 position, 1
        /// velocity, 2 acceleration, 3 torque; column 1 is the set value and column 2 the actual
        /// value. The value is formatted with "F", so under a culture with two decimal digits
        /// 12.3456 becomes "12.35". When the state is not OK the cell keeps its text and 0 is
        /// returned.
        /// </summary>
        private double SetTableEntry(int iRow, int iCol, IOnlineVarRef varRef)
		{
			if (varRef.State == VarRefState.OK)
			{
				double result = (double)varRef.Value;
				(dgvMonitor.DataSource as DataTable).Rows[iRow][iCol] = result.ToString("F");
				return result;
			}
			return 0;
		}

		private void OnSetPosChanged(IOnlineVarRef varRef)
		{
			SetTableEntry(0, 1, varRef);
		}

		private void OnActPosChanged(IOnlineVarRef varRef)
		{
			// The actual position also drives both graphics; a reading that is not OK passes 0 to
			// them.
			double result = SetTableEntry(0, 2, varRef);
			pbRotaryDrive.Position = result;
			pbLinearDrive.Position = result;
		}

		private void OnSetVelChanged(IOnlineVarRef varRef)
		{
			SetTableEntry(1, 1, varRef);
		}

		private void OnActVelChanged(IOnlineVarRef varRef)
		{
			SetTableEntry(1, 2, varRef);
		}

		private void OnSetAccChanged(IOnlineVarRef varRef)
		{
			SetTableEntry(2, 1, varRef);
		}

		private void OnActAccChanged(IOnlineVarRef varRef)
		{
			SetTableEntry(2, 2, varRef);
		}

		private void OnSetTorqueChanged(IOnlineVarRef varRef)
		{
			SetTableEntry(3, 1, varRef);
		}

		private void OnActTorqueChanged(IOnlineVarRef varRef)
		{
			SetTableEntry(3, 2, varRef);
		}

		private void OnAxisStateChanged(IOnlineVarRef varRef)
		{
			tbAxisState.Text = OCH.StateFilter(OCH.TranslateAxisState).Invoke(varRef);
		}

		private void OnComStateChanged(IOnlineVarRef varRef)
		{
			tbCommunicationState.Text = OCH.StateFilter(OCH.TranslateCommunicationState).Invoke(varRef);
		}

		private void OnErrorChanged(IOnlineVarRef varRef)
		{
			// Only readings in the OK state change the error provider; other states leave it as it
			// is.
			if (varRef.State == VarRefState.OK)
				epAxisError.SetError(tbAxisError, ((bool)varRef.Value ? "" : null));
		}

		private void OnErrorIDChanged(IOnlineVarRef varRef)
		{
			tbAxisError.Text = OCH.StateFilter(OCH.VarRefValToStrAndHex).Invoke(varRef);
		}

		private void OnFBErrorChanged(IOnlineVarRef varRef)
		{
			tbFBError.Text = OCH.StateFilter(OCH.VarRefValToStr).Invoke(varRef);
		}

		private void OnDriveInterfaceErrorChanged(IOnlineVarRef varRef)
		{
			tbDriveInterfaceError.Text = OCH.StateFilter(OCH.VarRefValToStr).Invoke(varRef);
		}

		private void OnDriveInterfaceErrorStrChanged(IOnlineVarRef varRef)
		{
			tbDriveInterfaceErrorStr.Text = OCH.StateFilter(OCH.VarRefValToStr).Invoke(varRef);
		}

		private void OnModuloValueChanged(IOnlineVarRef varRef)
		{
			// Period and software-limit updates are applied only while logged in and only for OK
			// readings; they go to the after-login drive values, not the offline ones.
			if (varRef.State == VarRefState.OK && bApplLoggedIn)
			{
				RotaryPeriodAfterStart = varRef.Value.ToString();
			}
		}

		private void OnSWLimitNegativeChanged(IOnlineVarRef varRef)
		{
			if (varRef.State == VarRefState.OK && bApplLoggedIn)
			{
				LinearStartPosAfterStart = varRef.Value.ToString();
			}
		}

		private void OnSWLimitPositiveChanged(IOnlineVarRef varRef)
		{
			if (varRef.State == VarRefState.OK && bApplLoggedIn)
			{
				LinearEndPosAfterStart = varRef.Value.ToString();
			}
		}

		/// <summary>
		/// Three string columns, a label, a set value and an actual value, and four rows whose
		/// order fixes the row indices used by the watch callbacks.
		/// </summary>
		private void InitializeMonitoringTable()
		{
			DataTable dt = new DataTable("monitor");
			DataColumn dcol = new DataColumn(Strings.Variable, typeof(string));
			dt.Columns.Add(dcol);
			dcol = new DataColumn(Strings.SetValue, typeof(string));
			dt.Columns.Add(dcol);
			dcol = new DataColumn(Strings.ActValue, typeof(string));
			dt.Columns.Add(dcol);

			DataRow dr = dt.NewRow();
			dr[0] = Strings.Position;
			dt.Rows.Add(dr);
			dr = dt.NewRow();
			dr[0] = Strings.Velocity;
			dt.Rows.Add(dr);
			dr = dt.NewRow();
			dr[0] = Strings.Acceleration;
			dt.Rows.Add(dr);
			dr = dt.NewRow();
			dr[0] = Strings.Torque;
			dt.Rows.Add(dr);

			dgvMonitor.DataSource = dt;
			
			// Value columns 1 and 2 are right-aligned so the numbers line up.
			dgvMonitor.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			dgvMonitor.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		}

		/// <summary>
		/// The period reaches the drive only when CheckREALSetEP reports the text valid; otherwise
		/// the previous period stays.
		/// </summary>
		public string RotaryPeriod
		{
			set
			{
				bool bValid = false;
				double period = General.CheckREALSetEP(null, null, value, true, false, false, ref bValid);
				if (bValid)
				{
					pbRotaryDrive.Period = period;
				}
			}
		}

		public string RotaryPeriodAfterStart
		{
			set
			{
				bool bValid = false;
				// The drive is marked logged in before the value is checked, so this happens even
				// when the text is rejected.
				pbRotaryDrive.bApplLoggedIn = true;
				double period = General.CheckREALSetEP(null, null, value, true, false, false, ref bValid);
				if (bValid)
				{
					pbRotaryDrive.PeriodAfterLogin = period;
				}
			}
		}

		public string LinearStartPos
		{
			set
			{
				bool bValid = false;
				// The linear setters pass different flags to CheckREALSetEP than the rotary ones;
				// the result is applied only when bValid comes back true.
				double start = General.CheckREALSetEP(null, null, value, true, true, true, ref bValid);
				if (bValid)
				{
					pbLinearDrive.StartPosition = start;
				}
			}
		}

		public string LinearStartPosAfterStart
		{
			set
			{
				bool bValid = false;
				// As with the period, the login mark is set whether or not the start position is
				// accepted.
				pbLinearDrive.bApplLoggedIn = true;
				double start = General.CheckREALSetEP(null, null, value, true, true, true, ref bValid);
				if (bValid)
				{
					pbLinearDrive.StartPositionAfterLogin = start;
				}
			}
		}

		public string LinearEndPos
		{
			set
			{
				bool bValid = false;
				double end = General.CheckREALSetEP(null, null, value, true, true, true, ref bValid);
				if (bValid)
				{
					pbLinearDrive.EndPosition = end;
				}
			}
		}

		public string LinearEndPosAfterStart
		{
			set
			{
				bool bValid = false;
				// The end position after login follows the same order: mark the drive logged in,
				// check the text, then store the value if valid.
				pbLinearDrive.bApplLoggedIn = true;
				double end = General.CheckREALSetEP(null, null, value, true, true, true, ref bValid);
				if (bValid)
				{
					pbLinearDrive.EndPositionAfterLogin = end;
				}
			}
		}
	}
}
