using System;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Tells a drive page when the application the drive runs in is logged in or about to be
    /// logged out.
    /// </summary>
    internal class AppStateWatcher : IDisposable
    {
        public delegate void AppStateEventHandler(object sender, EventArgs e);

        public event AppStateEventHandler AfterLogin;
        public event AppStateEventHandler AfterLogout;

        private readonly ISMDeviceContext m_smc;

        /// <summary>
        /// Subscribes to the online manager at construction. Dispose must be called to unsubscribe,
        /// or the manager keeps this watcher and its listeners alive and keeps calling them.
        /// </summary>
        public AppStateWatcher(ISMDeviceContext smc)
        {
            m_smc = smc;
            APEnvironment.OnlineMgr.AfterApplicationLogin += OnAfterApplicationLogin;
            APEnvironment.OnlineMgr.BeforeApplicationLogout += OnBeforeApplicationLogout;
        }

        public bool IsLoggedIn()
        {
            Guid gdApp = m_smc.GetAppGuid();
            // An empty application GUID means the drive is in no application, so the manager is
            // not asked and the result is false.
            IOnlineApplication app = gdApp == Guid.Empty ? null : APEnvironment.OnlineMgr.GetApplication(gdApp);
            return app != null && app.IsLoggedIn;
        }

        private void OnAfterApplicationLogin(object sender, OnlineEventArgs e)
        {
            // The drive's application GUID is read at each event, not stored, so events are
            // matched against the application the drive is in now.
            if (e.ObjectGuid == m_smc.GetAppGuid())
                AfterLogin?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// AfterLogout is raised from the notice that comes before the logout, so listeners run
        /// while the application is still logged in. The cancel argument is never set here.
        /// </summary>
        private void OnBeforeApplicationLogout(object sender, OnlineCancelEventArgs e)
        {
            if (e.ObjectGuid == m_smc.GetAppGuid())
                AfterLogout?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            APEnvironment.OnlineMgr.AfterApplicationLogin -= OnAfterApplicationLogin;
            APEnvironment.OnlineMgr.BeforeApplicationLogout -= OnBeforeApplicationLogout;
        }
    }
}
