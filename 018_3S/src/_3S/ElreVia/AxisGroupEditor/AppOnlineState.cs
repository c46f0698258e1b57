/*
 * Tracks whether one application in a project is online and turns login-service and online-manager
 * notifications into single AfterLogin and BeforeLogout events. The m_bOnline flag, seeded at
 * construction, makes each event fire only on a change of state. Dispose must run to detach the
 * handlers, since the static login service is shared by all instances.
 */
using System;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupEditor
{
	class AppOnlineState : IAppOnlineState, IDisposable
	{
		static AppOnlineState()
		{
			s_lis = APEnvironment.CreateLoginService();
		} //ctor

		public AppOnlineState(int nProj, Guid gdApp, IOnlineManager om)
		{
			m_nProj = nProj;
			m_gdApp = gdApp;
			m_om = om;
			s_lis.CompoundLoginFinished += OnLoginFinished;
			m_om.BeforeApplicationLogout += OnLogout;
			m_om.AfterDeviceLogout += OnDeviceLogout;
			// Seeded from the current state so an application already online raises no AfterLogin.
			m_bOnline = this.IsLoggedIn;
		} //ctor

		public void Dispose()
		{
			s_lis.CompoundLoginFinished -= OnLoginFinished;
			m_om.BeforeApplicationLogout -= OnLogout;
			m_om.AfterDeviceLogout -= OnDeviceLogout;
		} //Dispose

		#region IAppOnlineState Members

		public event EventHandler AfterLogin;

		public event EventHandler BeforeLogout;

		public bool IsLoggedIn
		{
			get { return Watch.IsAppLoggedIn(m_gdApp, m_om); } //get
		} //IsLoggedIn

		#endregion IAppOnlineState Members

		void OnLoginFinished(object sender, LoginServiceEventArgs e)
		{
			// Without a subscriber the flag stays false, so a later login can still raise the
			// event.
			if (!m_bOnline && AfterLogin != null && e.ApplicationObjectGuids.Contains(m_gdApp) && IsLoggedIn)
			{
				m_bOnline = true;
				AfterLogin(this, EventArgs.Empty);
			} //if
		} //OnLoginFinished

		void OnDeviceLogout(object sender, OnlineEventArgs e)
		{
			// A device logout counts only when the application still exists and that device is
			// among its ancestors.
			if (m_bOnline
				&& APEnvironment.ObjectMgr.ExistsObject(m_nProj, m_gdApp)
				&& Fun.Exists<IMetaObjectStub>(OH.EnumAncestors(OH.GetStub(m_nProj, m_gdApp)), mos_ => mos_.ObjectGuid == e.GuidObject))
			{
				m_bOnline = false;
				if (BeforeLogout != null)
					BeforeLogout(this, EventArgs.Empty);
			} //if
		} //OnDeviceLogout

		void OnLogout(object sender, OnlineCancelEventArgs e)
		{
			if (m_bOnline && e.ObjectGuid == m_gdApp)
			{
				m_bOnline = false;
				if (BeforeLogout != null)
					BeforeLogout(this, EventArgs.Empty);
			} //if
		} //OnLogout

		static ILoginService s_lis;
		int m_nProj;
		Guid m_gdApp;
		IOnlineManager m_om;
		bool m_bOnline;
	} //AppOnlineState
} //namespace
