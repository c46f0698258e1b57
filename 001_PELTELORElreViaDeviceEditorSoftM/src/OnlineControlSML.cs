/*
 * A user control that shows axis state, communication state, function block error and drive
 * interface error of a device while its application is logged in. Initialize hooks an
 * AppStateWatcher to the control. Login enables the control and creates online watches, whose
 * change callbacks write formatted values into read-only text boxes. Logout disables the control
 * and releases the watches. The watches live in m_ovrs, which is shared by create, release,
 * suspend, resume and dispose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
	/// <summary>
	/// usercontrol, to show and update online information of a IDeviceObject on its login state,
	/// which will be known over  IOnlineApplication
	/// <see cref="IOnlineApplication"/>
	/// </summary>
	internal partial class OnlineControlSML : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Stays null until Initialize runs, so Initialize must come before any login handling
		/// reaches CreateWatches.
		/// </summary>
		ISMDeviceContext m_smc;
		AppStateWatcher m_appStateWatcher;
		/// <summary>
		/// Holds only the watches currently registered, because it is cleared after every release.
		/// </summary>
		List<IOnlineVarRef> m_ovrs;

		public OnlineControlSML()
		{
			InitializeComponent();
			m_smc = null;
			m_appStateWatcher = null;
			m_ovrs = new List<IOnlineVarRef>();
		}

		public void Initialize( ISMDeviceContext smc )
		{
			m_smc = smc;
			// The handlers are attached before the login check. If the application is already
			// logged in, OnAfterLogin is called directly, because no login event will arrive for
			// that state.
			m_appStateWatcher = new AppStateWatcher( smc );
			m_appStateWatcher.AfterLogin += OnAfterLogin;
			m_appStateWatcher.AfterLogout += OnAfterLogout;
			// The control stays disabled until a login is seen.
			Enabled = false;
			if ( m_appStateWatcher.IsLoggedIn() )
				OnAfterLogin( this, EventArgs.Empty );
		}

		public void SuspendWatches()
		{
			OCH.SuspendWatches( m_ovrs );
		}

		public void ResumeWatches()
		{
			OCH.ResumeWatches( m_ovrs );
		}

		/// <summary>
		/// checks if is loggedon
		/// </summary>
		/// <returns></returns>
		bool IsLoggedIn()
		{
			return m_appStateWatcher.IsLoggedIn();
		}

		/// <summary>
		/// reactivate the control
		/// </summary>
		void OnAfterLogin( object sender, EventArgs e )
		{
			Enabled = true;
			CreateWatches();
		}

		void OnAfterLogout( object sender, EventArgs e )
		{
			Enabled = false;
			ReleaseWatches();
		}

		/// <summary>
		/// creates onlinewatches for all signals which will be displayed
		/// this function is called for initialization
		/// </summary>
		void CreateWatches()
		{
			// Releasing first keeps repeated logins from stacking duplicate watches.
			ReleaseWatches();

			// Each pair links an online variable name to the handler that fills one text box.
			var var2eventHandler = new List<Tuple<string, OnlineVarRefEventHandler>>();
			var2eventHandler.Add( Tuple.Create<string, OnlineVarRefEventHandler>( "nAxisState", OnAxisStateChanged ) );
			var2eventHandler.Add( Tuple.Create<string, OnlineVarRefEventHandler>( "wCommunicationState", OnComStateChanged ) );
			var2eventHandler.Add( Tuple.Create<string, OnlineVarRefEventHandler>( "fbeFBError[0].eError", OnFBErrorChanged ) );
			var2eventHandler.Add( Tuple.Create<string, OnlineVarRefEventHandler>( "uiDriveInterfaceError", OnDriveInterfaceErrorChanged ) );
			var2eventHandler.Add( Tuple.Create<string, OnlineVarRefEventHandler>( "strDriveInterfaceError", OnDriveInterfaceErrorStrChanged ) );
			var parentDevObj = m_smc.GetDevice( loadAndWriteAccess: false );
			// Without a device or an application GUID no watches are made, so the control is
			// enabled but its boxes stay empty.
			if ( parentDevObj != null && m_smc.GetAppGuid() != Guid.Empty )
				m_ovrs.AddRange( OCH.CreateWatches( var2eventHandler, m_smc, parentDevObj.MetaObject.Name ) );
		}

		void OnAxisStateChanged( IOnlineVarRef varRef )
		{
			// Each handler wraps its formatter in OCH.StateFilter and applies the result to the
			// changed reference.
			tbAxisState.Text = OCH.StateFilter( OCH.TranslateAxisState ).Invoke( varRef );
		}

		void OnComStateChanged( IOnlineVarRef varRef )
		{
			tbCommunicationState.Text = OCH.StateFilter( OCH.TranslateCommunicationState ).Invoke( varRef );
		}
		
		void OnFBErrorChanged( IOnlineVarRef varRef )
		{
			tbFBError.Text = OCH.StateFilter( OCH.VarRefValToStr ).Invoke( varRef );
		}

		void OnDriveInterfaceErrorChanged( IOnlineVarRef varRef )
		{
			tbDriveInterfaceError.Text = OCH.StateFilter( OCH.VarRefValToStr ).Invoke( varRef );
		}

		void OnDriveInterfaceErrorStrChanged( IOnlineVarRef varRef )
		{
			tbDriveInterfaceErrorStr.Text = OCH.StateFilter( OCH.VarRefValToStr ).Invoke( varRef );
		}

		/// <summary>
		/// release the onlinewatches
		/// </summary>
		void ReleaseWatches()
		{
			OCH.ReleaseWatches( m_ovrs );
			// Clearing after release means a later release or dispose does not touch the same
			// references again.
			m_ovrs.Clear();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Watches are released before the watcher is disposed, so no login or logout event
				// can recreate them during disposal.
				ReleaseWatches();
				if ( m_appStateWatcher != null )
					m_appStateWatcher.Dispose();
				if ( components != null )
					components.Dispose(); 
			}
			base.Dispose( disposing );
		}
	}
}
