/*
 * Tracks whether the application of the given CommissioningEditor is logged in online, and raises
 * AfterLogin or AfterLogout once per change. The constructor subscribes to four OnlineMgr events
 * and seeds isLogin from the current application without raising anything. Login is detected only
 * by CheckOperatingState, which compares the loggedIn flag of the stored and current operating
 * states. Logout comes from that comparison and from the before-application-logout and
 * after-device-logout events. Both Raise methods test and flip isLogin first, so repeated
 * notifications produce a single event, and Dispose unsubscribes and sends a final logout if still
 * logged in.
 */
using _3S.ElreVia.Core.Online;
using static _3S.ElreVia.Core.SystemInstances;
using System;

namespace Lorvolin.GMProgrammer.GMRTEX.Commissioning.Watch
{
    class AppStateWatcher : IDisposable
    {
        public delegate void AppStateEventHandler(object sender, EventArgs e);
        public event AppStateEventHandler AfterLogin;
        public event AppStateEventHandler AfterLogout;

        CommissioningEditor smc;

        bool isLogin;
        /// <summary>
        /// The operating state seen at the last check, compared against the current one to detect a
        /// change in the loggedIn flag.
        /// </summary>
        OperatingState operatingState;

        public AppStateWatcher(CommissioningEditor smc)
        {
            this.smc = smc;
            this.operatingState = default(OperatingState);
            OnlineMgr.AfterApplicationLogin += new AfterApplicationLoginEventHandler(OnAfterApplicationLogin);
            OnlineMgr.BeforeApplicationLogout += new BeforeApplicationLogoutEventHandler(OnBeforeApplicationLogout);
            OnlineMgr.AfterDeviceLogout += OnAfterDeviceLogout;
            OnlineMgr.OperatingStateChanged += new OperatingStateChangedEventHandler(OnOperatingStateChanged);
            // Seeding isLogin here means that, if the application is already logged in, a later
            // loggedIn transition seen by CheckOperatingState is suppressed by RaiseAfterLogin and
            // no AfterLogin fires.
            this.isLogin = IsAppLoggedIn();
        }


        public void Dispose()
        {
            // Removing a newly created delegate works because delegates compare equal when their
            // target and method match.
            OnlineMgr.AfterApplicationLogin -= new AfterApplicationLoginEventHandler(OnAfterApplicationLogin);
            OnlineMgr.BeforeApplicationLogout -= new BeforeApplicationLogoutEventHandler(OnBeforeApplicationLogout);
            OnlineMgr.OperatingStateChanged -= new OperatingStateChangedEventHandler(OnOperatingStateChanged);
            OnlineMgr.AfterDeviceLogout -= OnAfterDeviceLogout;
            // Subscribers receive AfterLogout on disposal only if the watcher still considered the
            // application logged in.
            RaiseAfterLogout();
        }

        public bool IsLoggedIn()
        {
            return this.isLogin;
        }


        bool IsAppLoggedIn()
        {
            Guid appGuid = this.smc.GetAppGuid();
            IOnlineApplication app = OnlineMgr.GetApplication(appGuid);
            return app != null && app.IsLoggedIn;
        }

        void RaiseAfterLogin()
        {
            if (!this.isLogin)
            {
                this.isLogin = true;
                if (AfterLogin != null)
                    AfterLogin(this, EventArgs.Empty);
            }
        }

        void RaiseAfterLogout()
        {
            if (this.isLogin)
            {
                this.isLogin = false;
                if (AfterLogout != null)
                    AfterLogout(this, EventArgs.Empty);
            }
        }

        void OnAfterApplicationLogin(object sender, OnlineEventArgs e)
        {
            // Resetting the stored state makes the next check treat any loggedIn flag as a new
            // login, even if an earlier state already had it.
            this.operatingState = default(OperatingState);
            CheckOperatingState();
        }
        void OnBeforeApplicationLogout(object sender, OnlineCancelEventArgs e)
        {
            RaiseAfterLogout();
        }

        void OnAfterDeviceLogout(object sender, OnlineEventArgs e)
        {
            RaiseAfterLogout();
        }

        void OnOperatingStateChanged(object sender, OnlineEventArgs e)
        {
            CheckOperatingState();
        }

        /// <summary>
        /// Compares the loggedIn flag of the stored state with the current one. When GetApplication
        /// returns no application, the current state counts as not logged in.
        /// </summary>
        void CheckOperatingState()
        {
            // When the flag is unchanged, no event is raised; only the stored state is updated.
            Guid appGuid = this.smc.GetAppGuid();
            IOnlineApplication app = OnlineMgr.GetApplication(appGuid);
            OperatingState currentState = app != null ? app.OperatingState : default(OperatingState);

            bool oldLogin = (this.operatingState & OperatingState.loggedIn) != 0;
            bool newLogin = (currentState & OperatingState.loggedIn) != 0;

            if (!oldLogin && newLogin)
            {
                RaiseAfterLogin();
            }
            else if (oldLogin && !newLogin)
            {
                RaiseAfterLogout();
            }
            // The current state is stored after the comparison so the next call compares against
            // it.
            this.operatingState = currentState;
        }

    }
}
