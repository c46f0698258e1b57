/*
 * Builds a bottom-docked view whose tabs come from ISecurityScreenTabProvider instances, each
 * hosted in a page of the vertical tab control. NotifyAllTab passes screen and project events to
 * every gathered tab as SecurityScreenNotification values. Engine subscriptions are added when the
 * window handle is created and removed when it is destroyed. The current project structure's
 * TransactionCompleted subscription is replaced on each primary project switch. isVisible, set by
 * OnVisibilityChanged, decides whether tree changes are passed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core.Views;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.ApplicationObject;

using Lorvolin.GMProgrammer.GMCommon;
using _3S.ElreVia.Core.OnlineHelp;
using _3S.ElreVia.Core.Security;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
	[AssociatedOnlineHelpTopic("codesys.chm::/_cds_cmd_cyber_screen.htm")]
	public partial class SecurityScreen : UserControl, IView, INotifyOnVisibilityChanged
	{
		public string Caption
		{
			get { return GMCommon.Properties.Resources.SecurityScreenName; }
		}

		public Control Control
		{
			get { return this; }
		}

		public DockingPosition DefaultDockingPosition
		{
			get { return DockingPosition.Bottom; }
		}

		public string Description
		{
			get { return GMCommon.Properties.Resources.SecurityScreenDescription; }
		}

		public Icon LargeIcon
		{
			// There is no separate large icon, so the small icon is reused.
			get { return this.SmallIcon; }
		}

		public Control[] Panes
		{
			// Each call builds a new one-element array holding this control.
			get { return new Control[] { this.Control }; }
		}

		public DockingPosition PossibleDockingPositions
		{
			get { return DockingPosition.Bottom; }
		}

		public Icon SmallIcon
		{
			get { return GMCommon.Properties.Resources.IconSecurityCyberScreen; }
		}

		/// <summary>
		/// Structure of the current primary project whose TransactionCompleted is subscribed; it is
		/// replaced when the primary project switches.
		/// </summary>
		IProjectStructure2 structure = null;
		/// <summary>
		/// The field starts false and is checked only in the constructor, so the provider list is
		/// created once per instance.
		/// </summary>
		bool isPoviderInitiated = false;
		bool isVisible = false;
		IList<ISecurityScreenTabProvider> listProvider = null;
		/// <summary>
		/// Tabs from all providers, kept in provider order; NotifyAllTab walks this list.
		/// </summary>
		IList<ISecurityScreenTab> listTab = new LList<ISecurityScreenTab>();
		public SecurityScreen()
		{
			InitializeComponent();

      // Any exception while creating providers or serving tabs is caught and discarded. Tabs
      // already added to listTab stay there and are still notified, even if no page was built for
      // them.
      try {
        if (this.isPoviderInitiated) {
        } else {
          this.isPoviderInitiated = true;
          listProvider = APEnvironment.TryCreateFirstCreateISecurityScreenTabProvider().ToList();
        }
        if (listProvider != null) {
          foreach (var p in listProvider) {
            ISecurityScreenTab[] arrTab = p.ServeTabs();
            // A provider that returns null or an empty array adds nothing.
            if (arrTab != null && arrTab.Length > 0) {

              listTab.AddRange(arrTab);
            }
          }
          if (listTab.Count > 0) {
            // Pages are added in listTab order, each titled by TabName and holding the tab's
            // control.
            foreach (var eachTab in listTab) {
              TabPage tabPage = new TabPage();
              tabPage.Text = eachTab.TabName;
              tabPage.AutoScroll = true;
              tabPage.BackColor = Color.White;
              tabPage.Controls.Add(eachTab.TabControl);
              this.verticalTabControl.Controls.Add(tabPage);
            }
          }
        }
      }
      catch {
      }			
		}

		#region INotifyOnVisibilityChanged メンバ

		public void OnVisibilityChanged(bool isVis)
		{
			if (isVis)
			{
				// Tabs are notified before isVisible is updated.
				this.NotifyAllTab(SecurityScreenNotification.WhenVisible);
			}
			else
			{
				this.NotifyAllTab(SecurityScreenNotification.WhenNoLongerVisible);
			}
			this.isVisible = isVis;
		}

		public void EnableVisibilityChangeNotification()
		{
		}

		#endregion

		#region IView メンバ

		public bool CanExecuteStandardCommand(System.Guid command)
		{
			// The view handles no standard commands; ExecuteStandardCommand likewise does nothing.
			return false;
		}

		public void ExecuteStandardCommand(System.Guid command)
		{
		}

		#endregion

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e); 
			// These subscriptions are paired with the removals in OnHandleDestroyed, so a
			// recreated handle subscribes again.
			SystemInstances.Engine.Projects.PrimaryProjectSwitched += this.ListProject_PrimaryProjectSwitched;
			((IObjectManager6)SystemInstances.ObjectMgr).ProjectLoadFinished += this.ObjectManager_ProjectLoadFinished;
			NotifyAllTab(SecurityScreenNotification.WhenHandleCreated);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Tabs are told first, while the event subscriptions are still in place.
			NotifyAllTab(SecurityScreenNotification.WhenHandleDestroyed);
			if (this.structure != null)
			{
				this.structure.TransactionCompleted -= this.ProjectStructure_TransactionCompleted;
			}
			SystemInstances.Engine.Projects.PrimaryProjectSwitched -= this.ListProject_PrimaryProjectSwitched;
			((IObjectManager6)SystemInstances.ObjectMgr).ProjectLoadFinished -= this.ObjectManager_ProjectLoadFinished;
			base.OnHandleDestroyed(e);
		}

		#region Event Handler

		private void ObjectManager_ProjectLoadFinished(object sender, ProjectLoadFinishedEventArgs e)
		{
			// Only a load of the current primary project is passed on; loads of other projects are
			// ignored.
			if (SystemInstances.Engine.Projects.PrimaryProject != null &&
				SystemInstances.Engine.Projects.PrimaryProject.Handle == e.ProjectHandle)
			{
				this.NotifyAllTab(SecurityScreenNotification.AfterProjectLoaded);
			}
		}

		private void ListProject_PrimaryProjectSwitched(IProject older, IProject newer)
		{
			// When switching away from a project, the old structure is unhooked, the tabs are
			// told, and this view is closed.
			if (older != null)
			{
				if (this.structure != null)
				{
					this.structure.TransactionCompleted -= this.ProjectStructure_TransactionCompleted;
				}
				NotifyAllTab(SecurityScreenNotification.BeforeProjectSwitched);
				if (SystemInstances.Engine.Frame != null)
				{
					SystemInstances.Engine.Frame.CloseView(this);
				}
			}
			if (newer != null) {
				// If the structure is not an IProjectStructure2, nothing is subscribed, but tabs
				// still get AfterProjectSwitched.
				this.structure = ((IObjectManager8)SystemInstances.ObjectMgr).GetProjectStructure(newer.Handle) as IProjectStructure2;
				if (this.structure != null) {
					this.structure.TransactionCompleted += new EventHandler<PSChangedEventArgs>(this.ProjectStructure_TransactionCompleted);
				}
				NotifyAllTab(SecurityScreenNotification.AfterProjectSwitched);
			}
		}

		private void ProjectStructure_TransactionCompleted(object sender, PSChangedEventArgs e)
		{
			// Changes that complete while the screen is hidden are dropped and not replayed later.
			if (this.isVisible)
			{
				bool refresh = false;
				if (e.Changes != null)
				{
					foreach (IPSChange change in e.Changes)
					{
						// Refresh if a changed node's type implements IApplicationObject or the
						// node is the workspace object; the first match stops the scan.
						if (typeof(IApplicationObject).IsAssignableFrom(change.AffectedNode.ObjectType) ||
							change.AffectedNode.ObjectGuid == GMProgrammerGuidDefine.GUIDWORKSPACEOBJECT)
						{
							refresh = true;
							break;
						}
					}
				}
				if (refresh)
				{
					this.NotifyAllTab(SecurityScreenNotification.WhenIncomingProjectTreeChangingNodeList);
				}

			}
		}

		#endregion

		private void NotifyAllTab(SecurityScreenNotification notification)
		{
			if (this.listTab != null)
			{
				foreach (ISecurityScreenTab tab in this.listTab)
				{
					tab.Notify(notification);
				}
			}
		}
	}
}
