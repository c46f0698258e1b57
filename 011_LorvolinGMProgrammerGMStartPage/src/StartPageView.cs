/*
 * Implements the start page, docked as a document, with links for new project, open project,
 * source upload, version-up and version-info commands, plus a list of recent project files taken
 * from the pick-list service. A 250 ms timer and resizes of the recent-projects panel both call
 * UpdatePickListItems. It rebuilds the row panels only when the service's Version has changed or
 * the size has changed, copying positions and images from the designer's master row controls. Each
 * row control carries a PickListItemData tag, so one set of mouse and click handlers finds its row
 * by index, shows the delete and pin buttons on hover, and deletes, toggles the pin or opens the
 * file on click. While the handle exists the view listens for primary-project switches and can
 * close itself after a load.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using _3S.ElreVia.Commands;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.Core.Utilities;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.FileCommands;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMStartPage.Properties;
namespace Lorvolin.GMProgrammer.GMStartPage
{
	public class StartPageView : UserControl, IView, ICloseViewOnClose, IDependencyInjectable
	{
        /// <summary>
        /// Tag payload that ties a row control back to its entry: which part of the row it is, the
        /// path read when the row was built, and the index shared by pickListPanels and the
        /// pick-list service.
        /// </summary>
        private class PickListItemData
        {    
            internal PickListItemData(PickListItemPart part, string item, int index)
            {
                this.Part = part;
                this.Item = item;
                this.Index = index;
            }

            internal PickListItemPart Part { get; private set; }
            internal string Item { get; private set; }
            internal int Index { get; private set; }
        }

		/// <summary>
		/// Resolved through ComponentManager on every access rather than cached. Callers cast it to
		/// IPickListService to reach Version, Count, GetPath, IsPinned, SetPin and Remove.
		/// </summary>
		public static IPickListService2 PickListServiceInstance
		{
			get
			{
				return ComponentManager.Singleton.CreateInstance<IPickListService2>(GMProgrammerGuidDefine.GUIDPICKLISTSERVICE);
			}
		}

        /// <summary>
        /// Panel with user painting and double buffering turned on, so that row panels redraw
        /// without flicker when rebuilt or resized, and with transparent back colors allowed.
        /// </summary>
        private class DoubleBufferPanel : Panel
        {
            public DoubleBufferPanel()
            {
                SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                        ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            }
        }

        /// <summary>
        /// Identifies the part of a row that raised an event. OnPickListItemClick acts on Delete,
        /// Pin and Label and ignores Panel and Icon.
        /// </summary>
        private enum PickListItemPart
        {
            Panel,
            Delete,
            Pin,
            Icon,
            Label
        }

        /// <summary>
        /// Starts at -1 so that the first UpdatePickListItems call rebuilds the rows, unless the
        /// service itself reports -1.
        /// </summary>
        int currentPickListVersion = -1;
        private Timer timer;
        /// <summary>
        /// Set once the handle is gone, so that timer ticks arriving afterwards skip the rebuild.
        /// </summary>
        bool handleDestroyed;
        private Label basicOperationsLabel;
		private PictureBox newProjectPictureBox;
		private LinkLabel newProjectLinkLabel;
		private PictureBox openProjectPictureBox;
		private LinkLabel openProjectLinkLabel;
        private LinkLabel sourceUploadLinkLabel;
        private PictureBox sourceUploadPictureBox;
		private Label rcentProjectsLabel;
		private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Row panels in pick-list order: entry i of this list is pick-list index i, and the hover
        /// and click handlers rely on this when they index it. Entries that do not fit the panel
        /// height get no row, so this list can be shorter than the service's Count.
        /// </summary>
        private System.Collections.Generic.List<DoubleBufferPanel> pickListPanels = new System.Collections.Generic.List<DoubleBufferPanel>();
        private CheckBox closePageAfterProjectLoadCheckBox;
        private CheckBox showPageOnStartupCheckBox;
        private PictureBox startPagePictureBox;
        private Label enableScroll;
        private DoubleBufferPanel basicOperationsPanel;
        private DoubleBufferPanel rcentProjectsPanel;
        /// <summary>
        /// The master controls are a designer-made template row. Each built row copies their
        /// bounds, images, size modes and cursors, and the master controls stay in
        /// rcentProjectsPanel themselves.
        /// </summary>
        private DoubleBufferPanel masterPickListItemPanel;
        private PictureBox masterPickListItemIconPictureBox;
        private PictureBox masterPinPickListItemPictureBox;
        private PictureBox masterDeletePickListItemPictureBox;
        private LinkLabel masterPickListItemLinkLabel;
        private PictureBox versionUPPictureBox;
        private LinkLabel versionUplinkLabel;
        private LinkLabel versionInfoLinkLabel;
        private PictureBox VersionInfopictureBox;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The pick list is polled every 250 ms, because a change to it is detected only by
		/// comparing the service's Version.
		/// </summary>
		public StartPageView()
		{
			InitializeComponent();
			timer = new Timer();
			timer.Enabled = true;
			timer.Interval = 250;
			timer.Tick += OnTimerTick;
		}

		#region IView Members

		public Control Control
		{
			get { return this; }
		}

		public Control[] Panes
		{
			get { return null; }
		}

		public string Caption
		{
			get { return GMCommon.Properties.Resources.StartPageViewName; }
		}

		public string Description
		{
			get { return GMCommon.Properties.Resources.StartPageViewDes; }
		}

        public Icon SmallIcon
        {
            get { return GMCommon.Properties.Resources.StartPageSmall; }
        }

		public Icon LargeIcon
		{
			get { return SmallIcon; }
		}

		public DockingPosition DefaultDockingPosition
		{
			get { return DockingPosition.Document; }
		}

		public DockingPosition PossibleDockingPositions
		{
			get { return DockingPosition.Document; }
		}

		/// <summary>
		/// Returns false for every GUID and ExecuteStandardCommand does nothing, so no standard
		/// command is handled by this view.
		/// </summary>
		public bool CanExecuteStandardCommand(Guid commandGuid)
		{
			return false;
		}

		public void ExecuteStandardCommand(Guid commandGuid)
		{
		}
		#endregion

		#region IDependencyInjectable Members

		public void InjectionComplete()
		{
		}
		#endregion
		
		#region WinForms events
		/// <summary>
		/// Subscribes to project switches and loads both checkboxes from the options. Assigning
		/// Checked can raise CheckedChanged, which writes the same value back to OptionsHelper. The
		/// rows are then built if the version differs from the stored one.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Engine.Projects.PrimaryProjectSwitched += OnPrimaryProjectSwitched;
			handleDestroyed = false;
            closePageAfterProjectLoadCheckBox.Checked = OptionsHelper.CloseStartPageAfterProjectLoad;
            showPageOnStartupCheckBox.Checked = (OptionsHelper.AtStartup == StartPageViewHelper.AtStartup2.ShowStartPage);
			UpdatePickListItems(false);
        }

		/// <summary>
		/// Unsubscribes so that the project manager no longer calls into this view, and stops the
		/// timer.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			timer.Enabled = false;
			Engine.Projects.PrimaryProjectSwitched -= OnPrimaryProjectSwitched;
			handleDestroyed = true;
		}

        /// <summary>
        /// Runs a standard command through ICommandManager2 without blocking. A
        /// SilentOperationCancelledException is swallowed. An InvalidCastException, for example
        /// from a command manager that does not implement ICommandManager2, is reported with a
        /// NotSupportedException message. Any other exception has its message shown.
        /// </summary>
        private static void CommandManagerExecuteStandardCommand(Guid commandGuid)
        {
            try
            {
                ((ICommandManager2)Engine.CommandManager).ExecuteStandardCommand(commandGuid, false);
            }
            catch (SilentOperationCancelledException)
            {
            }
            catch (InvalidCastException)
            {
                Engine.MessageService.Error(new NotSupportedException().Message);
            }
            catch (Exception runtimeException)
            {
                Engine.MessageService.Error(runtimeException.Message);
            }
        }

        /// <summary>
        /// Same error handling as CommandManagerExecuteStandardCommand, but it executes the file
        /// pick-list list command for entry nIndex.
        /// </summary>
        private static void CommandManagerExecutePickListItem(int nIndex)
        {
            try
            {
                ((ICommandManager2)Engine.CommandManager).ExecuteListCommand(GMProgrammerGuidDefine.GUIDFILEPICKLISTCOMMAND, nIndex, false);
            }
            catch (SilentOperationCancelledException)
            {
            }
            catch (InvalidCastException)
            {
                Engine.MessageService.Error(new NotSupportedException().Message);
            }
            catch (Exception runtimeException)
            {
                Engine.MessageService.Error(runtimeException.Message);
            }
        }

		private void OnTimerTick(object sender, EventArgs e)
		{			
			if (handleDestroyed)
			{
				return;
			}
			UpdatePickListItems(false);
		}

		/// <summary>
		/// Closes the page only when a project became primary and the close-after-load option is
		/// on. Switching to no project leaves it open.
		/// </summary>
		private void OnPrimaryProjectSwitched(IProject oldProject, IProject newProject)
		{
			if ((newProject == null) || !OptionsHelper.CloseStartPageAfterProjectLoad)
			{
				return;
			}

			Engine.Frame.CloseView(this);
		}

		private void OnNewProjectLinkLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
            CommandManagerExecuteStandardCommand(GMProgrammerGuidDefine.GUIDFILENEWCOMMAND);
		}
		
		private void OnOpenProjectFileLinkLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
            CommandManagerExecuteStandardCommand(GMProgrammerGuidDefine.GUIDFILEOPENCOMMAND);
		}
        private void OnSourceUploadLinkLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CommandManagerExecuteStandardCommand(GMProgrammerGuidDefine.GUIDSOURCEUPLOADCOMMAND);
        }
		#endregion

		#region BasicOperations
      
        /// <summary>
        /// Forces a rebuild even when the pick list is unchanged, because the number of rows that
        /// fit depends on the panel height.
        /// </summary>
        private void OnBigPanel1SizeChanged(object sender, EventArgs e)
        {
            UpdatePickListItems(true);
        }

        private void OnShowPageOnStartupCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            OptionsHelper.AtStartup = showPageOnStartupCheckBox.Checked ? StartPageViewHelper.AtStartup2.ShowStartPage : StartPageViewHelper.AtStartup2.None;
        }
        private void OnClosePageAfterProjectLoadCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            OptionsHelper.CloseStartPageAfterProjectLoad = closePageAfterProjectLoadCheckBox.Checked;
        }

        /// <summary>
        /// Rebuilds the rows when the version changed or sizeChanged is true. Rows sit 22 px apart
        /// starting at the master row's Top, and stop before one would overflow the panel. Example:
        /// master Top 30 and Height 20 with a panel height of 100 give rows 0 to 2 (2*22+50=94),
        /// and row 3 is skipped (3*22+50=116&gt;100).
        /// </summary>
        private void UpdatePickListItems(bool sizeChanged)
        {
            if (!((this.currentPickListVersion != ((IPickListService)PickListServiceInstance).Version) || sizeChanged))
            {
                return;
            }

            // Old rows are detached from every handler, removed and disposed before new ones are
            // created, so stale rows never raise events with outdated indices.
            foreach (Panel panel in pickListPanels)
            {
                panel.MouseEnter -= OnPickListItemMouseEnter;
                panel.MouseHover -= OnPickListItemMouseHover;
                panel.MouseLeave -= OnPickListItemMouseLeave;
                foreach (Control control in panel.Controls)
                {
                    control.MouseEnter -= OnPickListItemMouseEnter;
                    control.MouseHover -= OnPickListItemMouseHover;
                    control.MouseLeave -= OnPickListItemMouseLeave;
                    control.Click -= OnPickListItemClick;
                }
                rcentProjectsPanel.Controls.Remove(panel);
                panel.Dispose();
            }
            pickListPanels.Clear();


            // The version is recorded before the loop, so the timer's next comparison matches and
            // the rows are not rebuilt again until the list changes.
            currentPickListVersion = ((IPickListService)PickListServiceInstance).Version;
            for (int i = 0; i < ((IPickListService)PickListServiceInstance).Count; ++i)
            {
                if (((22 * i) + masterPickListItemPanel.Top + masterPickListItemPanel.Height) > rcentProjectsPanel.Height)
                {
                    break;
                }

                DoubleBufferPanel panel = new DoubleBufferPanel()
                {
                    Tag = new PickListItemData(PickListItemPart.Panel, ((IPickListService)PickListServiceInstance).GetPath(i), i),
                    Left = masterPickListItemPanel.Left,
                    Top = (22 * i) + masterPickListItemPanel.Top,
                    Width = masterPickListItemPanel.Width,
                    Height = masterPickListItemPanel.Height,
                    Visible = true,
                };

                // Hidden until the mouse enters the row.
                PictureBox deleteButtonPictureBox = new PictureBox()
                {
                    Tag = new PickListItemData(PickListItemPart.Delete, ((IPickListService)PickListServiceInstance).GetPath(i), i),
                    Image = masterDeletePickListItemPictureBox.Image,
                    SizeMode = masterDeletePickListItemPictureBox.SizeMode,
                    Left = masterDeletePickListItemPictureBox.Left,
                    Top = masterDeletePickListItemPictureBox.Top,
                    Cursor = masterDeletePickListItemPictureBox.Cursor,
                    Visible = false,
                };

                // Shown when idle only for pinned entries, with the Pin2 image when pinned and Pin
                // otherwise.
                PictureBox pinButtonPictureBox = new PictureBox()
                {
                    Tag = new PickListItemData(PickListItemPart.Pin, ((IPickListService)PickListServiceInstance).GetPath(i), i),
                    Image = ((IPickListService)PickListServiceInstance).IsPinned(i) ? Resources.Pin2 : Resources.Pin,
                    SizeMode = masterPinPickListItemPictureBox.SizeMode,
                    Left = masterPinPickListItemPictureBox.Left,
                    Top = masterPinPickListItemPictureBox.Top,
                    Cursor = masterPinPickListItemPictureBox.Cursor,
                    Visible = ((IPickListService)PickListServiceInstance).IsPinned(i),
                };

                PictureBox fileIconPictureBox = new PictureBox()
                {
                    Tag = new PickListItemData(PickListItemPart.Icon, ((IPickListService)PickListServiceInstance).GetPath(i), i),
                    Image = masterPickListItemIconPictureBox.Image,
                    SizeMode = masterPickListItemIconPictureBox.SizeMode,
                    Left = masterPickListItemIconPictureBox.Left,
                    Top = masterPickListItemIconPictureBox.Top,
                    Cursor = masterPickListItemIconPictureBox.Cursor,
                    Visible = true,
                };

                // Shows only the file name without extension, and the hover tooltip supplies the
                // full path. LinkArea(0, -1) makes the whole text a link.
                LinkLabel linkLabel = new LinkLabel()
                {
                    Tag = new PickListItemData(PickListItemPart.Label, ((IPickListService)PickListServiceInstance).GetPath(i), i),
                    LinkBehavior = masterPickListItemLinkLabel.LinkBehavior,
                    TextAlign = masterPickListItemLinkLabel.TextAlign,
                    Text = Path.GetFileNameWithoutExtension(((IPickListService)PickListServiceInstance).GetPath(i)), 
                    LinkArea = new System.Windows.Forms.LinkArea(0, -1),
                    Left = masterPickListItemLinkLabel.Left,
                    Top = masterPickListItemLinkLabel.Top,
                    Width = masterPickListItemLinkLabel.Width,
                    Height = masterPickListItemLinkLabel.Height,
                    AutoEllipsis = true,
                    Font = this.Font,
                    Visible = true,
                    LinkColor = Color.White,
                };

                // The order of these Add calls fixes the indices the handlers use: Controls[0] is
                // delete, [1] is pin and [3] is the label. Reordering them breaks hover, tooltip
                // and pin display.
                panel.Controls.Add(deleteButtonPictureBox);
                panel.Controls.Add(pinButtonPictureBox);
                panel.Controls.Add(fileIconPictureBox);
                panel.Controls.Add(linkLabel);

                pickListPanels.Add(panel);
            }
            // Handlers are wired only after all rows exist, then each row is added to the visible
            // panel.
            foreach (Panel panel in pickListPanels)
            {
                panel.MouseEnter += OnPickListItemMouseEnter;
                panel.MouseHover += OnPickListItemMouseHover;
                panel.MouseLeave += OnPickListItemMouseLeave;
                foreach (Control control in panel.Controls)
                {
                    control.MouseEnter += OnPickListItemMouseEnter;
                    control.MouseHover += OnPickListItemMouseHover;
                    control.MouseLeave += OnPickListItemMouseLeave;
                    control.Click += OnPickListItemClick;
                }
                rcentProjectsPanel.Controls.Add(panel);
            }
        }

        /// <summary>
        /// Shows the delete button and the pin button, refreshing the pin image from the current
        /// pinned state because it may have changed since the row was built.
        /// </summary>
        private void OnPickListItemMouseEnter(object sender, EventArgs e)
        {
            PickListItemData dataStruct = (sender as Control)?.Tag as PickListItemData;
            if (dataStruct == null)
            {
                return;
            }
            pickListPanels[dataStruct.Index].Controls[0].Visible = true;
            var pinned = ((IPickListService)PickListServiceInstance).IsPinned(dataStruct.Index);
            pickListPanels[dataStruct.Index].Controls[1].Visible = true;
            ((PictureBox)pickListPanels[dataStruct.Index].Controls[1]).Image = pinned ? Resources.Pin2 : Resources.Pin;
        }

        private void OnPickListItemMouseHover(object sender, EventArgs e)
        {
            PickListItemData dataStruct = (sender as Control)?.Tag as PickListItemData;
            if (dataStruct == null)
            {
                return;
            }
            // Places the full path just below the row's label, using the label height as the y
            // offset.
            toolTip.Show(((IPickListService)PickListServiceInstance).GetPath(dataStruct.Index), pickListPanels[dataStruct.Index].Controls[3], 0, pickListPanels[dataStruct.Index].Controls[3].Height);
        }

        /// <summary>
        /// MouseLeave also fires when the pointer moves from the row panel onto one of its
        /// children. The check against the row bounds, in rcentProjectsPanel client coordinates,
        /// keeps the buttons shown while the pointer is still inside the row.
        /// </summary>
        private void OnPickListItemMouseLeave(object sender, EventArgs e)
        {
            PickListItemData dataStruct = (sender as Control)?.Tag as PickListItemData;
            if (dataStruct == null)
            {
                return;
            }
            Point clientMousePosition = rcentProjectsPanel.PointToClient(Control.MousePosition);
            if (pickListPanels[dataStruct.Index].Bounds.Contains(clientMousePosition))
            {
                return;
            }
            // Restores the idle look: delete hidden, and pin visible only for pinned entries.
            pickListPanels[dataStruct.Index].Controls[0].Visible = false;
            var pinned = ((IPickListService)PickListServiceInstance).IsPinned(dataStruct.Index);
            pickListPanels[dataStruct.Index].Controls[1].Visible = pinned;
            ((PictureBox)pickListPanels[dataStruct.Index].Controls[1]).Image = pinned ? Resources.Pin2 : Resources.Pin;
            if (rcentProjectsPanel.RectangleToScreen(pickListPanels[dataStruct.Index].Bounds).Contains(Control.MousePosition))
                return;
            toolTip.Hide(pickListPanels[dataStruct.Index].Controls[3]);
        }

        /// <summary>
        /// Delete and Pin change the service and rebuild immediately instead of waiting for the
        /// timer. Panel and Icon clicks do nothing, and only a Label click goes on to open the
        /// file.
        /// </summary>
        private void OnPickListItemClick(object sender, EventArgs e)
        {
            PickListItemData dataStruct = (sender as Control)?.Tag as PickListItemData;
            if (dataStruct == null)
            {
                return;
            }

            switch (dataStruct.Part)
            {
                case PickListItemPart.Delete:
                    ((IPickListService)PickListServiceInstance).Remove(dataStruct.Index);
                    UpdatePickListItems(false);
                    return;

                case PickListItemPart.Pin:
                    ((IPickListService)PickListServiceInstance).SetPin(dataStruct.Index, !((IPickListService)PickListServiceInstance).IsPinned(dataStruct.Index));
                    UpdatePickListItems(false);
                    return;

                default:
                    return;

                case PickListItemPart.Label:
                    break;
            }
            // A missing file is reported, dropped from the list and the rows rebuilt. Otherwise
            // the list command opens the entry at the same index.
            if (!File.Exists(dataStruct.Item))
            {
                MessageService.Error(GMCommon.Properties.Resources.ProjectCouldNotOpen, "FileNotFound");
                ((IPickListService)PickListServiceInstance).Remove(dataStruct.Index);
                UpdatePickListItems(false);
                return;
            }
            CommandManagerExecutePickListItem(dataStruct.Index);
        }



        /// <summary>
        /// [2025-02-26] バージョンアップ機能追加
        /// </summary>
        private void VersionUplinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Runs the command directly with its own default batch arguments rather than through
            // CommandManagerExecuteStandardCommand, so exceptions are not caught here.
            IStandardCommand standardCommand = (IStandardCommand)Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDVERSIONUPCOMMAND);
			standardCommand.ExecuteBatch(standardCommand.CreateBatchArguments());
        }

        private void VersionInfolinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same pattern as the version-up link, for the version-info command.
            IStandardCommand standardCommand = (IStandardCommand)Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDVERSIONINFOCOMMAND);
            standardCommand.ExecuteBatch(standardCommand.CreateBatchArguments());
        }
        #endregion

        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// components holds the tooltip created in InitializeComponent.
			if (disposing)
			{
				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

        /// <summary>
        /// Designer layout: bounds and texts come from the resources, and the master row controls
        /// and the recent-projects label are children of rcentProjectsPanel. The panel's
        /// SizeChanged handler and the checkbox CheckedChanged handlers are hooked up here, before
        /// OnHandleCreated sets the checkboxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartPageView));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.enableScroll = new System.Windows.Forms.Label();
            this.startPagePictureBox = new System.Windows.Forms.PictureBox();
            this.rcentProjectsPanel = new Lorvolin.GMProgrammer.GMStartPage.StartPageView.DoubleBufferPanel();
            this.masterPickListItemPanel = new Lorvolin.GMProgrammer.GMStartPage.StartPageView.DoubleBufferPanel();
            this.masterPickListItemLinkLabel = new System.Windows.Forms.LinkLabel();
            this.masterPinPickListItemPictureBox = new System.Windows.Forms.PictureBox();
            this.masterDeletePickListItemPictureBox = new System.Windows.Forms.PictureBox();
            this.masterPickListItemIconPictureBox = new System.Windows.Forms.PictureBox();
            this.rcentProjectsLabel = new System.Windows.Forms.Label();
            this.closePageAfterProjectLoadCheckBox = new System.Windows.Forms.CheckBox();
            this.showPageOnStartupCheckBox = new System.Windows.Forms.CheckBox();
            this.basicOperationsPanel = new Lorvolin.GMProgrammer.GMStartPage.StartPageView.DoubleBufferPanel();
            this.versionInfoLinkLabel = new System.Windows.Forms.LinkLabel();
            this.VersionInfopictureBox = new System.Windows.Forms.PictureBox();
            this.versionUPPictureBox = new System.Windows.Forms.PictureBox();
            this.versionUplinkLabel = new System.Windows.Forms.LinkLabel();
            this.sourceUploadLinkLabel = new System.Windows.Forms.LinkLabel();
            this.basicOperationsLabel = new System.Windows.Forms.Label();
            this.sourceUploadPictureBox = new System.Windows.Forms.PictureBox();
            this.newProjectPictureBox = new System.Windows.Forms.PictureBox();
            this.openProjectPictureBox = new System.Windows.Forms.PictureBox();
            this.openProjectLinkLabel = new System.Windows.Forms.LinkLabel();
            this.newProjectLinkLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.startPagePictureBox)).BeginInit();
            this.startPagePictureBox.SuspendLayout();
            this.rcentProjectsPanel.SuspendLayout();
            this.masterPickListItemPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.masterPinPickListItemPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.masterDeletePickListItemPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.masterPickListItemIconPictureBox)).BeginInit();
            this.basicOperationsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VersionInfopictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.versionUPPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceUploadPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newProjectPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openProjectPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // enableScroll
            // 
            resources.ApplyResources(this.enableScroll, "enableScroll");
            this.enableScroll.Name = "enableScroll";
            // 
            // startPagePictureBox
            // 
            this.startPagePictureBox.Controls.Add(this.rcentProjectsPanel);
            this.startPagePictureBox.Controls.Add(this.closePageAfterProjectLoadCheckBox);
            this.startPagePictureBox.Controls.Add(this.showPageOnStartupCheckBox);
            this.startPagePictureBox.Controls.Add(this.basicOperationsPanel);
            resources.ApplyResources(this.startPagePictureBox, "startPagePictureBox");
            this.startPagePictureBox.Name = "startPagePictureBox";
            this.startPagePictureBox.TabStop = false;
            // 
            // rcentProjectsPanel
            // 
            this.rcentProjectsPanel.BackColor = System.Drawing.Color.Transparent;
            this.rcentProjectsPanel.Controls.Add(this.masterPickListItemPanel);
            this.rcentProjectsPanel.Controls.Add(this.rcentProjectsLabel);
            resources.ApplyResources(this.rcentProjectsPanel, "rcentProjectsPanel");
            this.rcentProjectsPanel.Name = "rcentProjectsPanel";
            this.rcentProjectsPanel.SizeChanged += new System.EventHandler(this.OnBigPanel1SizeChanged);
            // 
            // masterPickListItemPanel
            // 
            this.masterPickListItemPanel.Controls.Add(this.masterPickListItemLinkLabel);
            this.masterPickListItemPanel.Controls.Add(this.masterPinPickListItemPictureBox);
            this.masterPickListItemPanel.Controls.Add(this.masterDeletePickListItemPictureBox);
            this.masterPickListItemPanel.Controls.Add(this.masterPickListItemIconPictureBox);
            resources.ApplyResources(this.masterPickListItemPanel, "masterPickListItemPanel");
            this.masterPickListItemPanel.Name = "masterPickListItemPanel";
            // 
            // masterPickListItemLinkLabel
            // 
            resources.ApplyResources(this.masterPickListItemLinkLabel, "masterPickListItemLinkLabel");
            this.masterPickListItemLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.masterPickListItemLinkLabel.LinkColor = System.Drawing.Color.White;
            this.masterPickListItemLinkLabel.Name = "masterPickListItemLinkLabel";
            this.masterPickListItemLinkLabel.TabStop = true;
            // 
            // masterPinPickListItemPictureBox
            // 
            this.masterPinPickListItemPictureBox.Image = Lorvolin.GMProgrammer.GMStartPage.Properties.Resources.Pin;
            resources.ApplyResources(this.masterPinPickListItemPictureBox, "masterPinPickListItemPictureBox");
            this.masterPinPickListItemPictureBox.Name = "masterPinPickListItemPictureBox";
            this.masterPinPickListItemPictureBox.TabStop = false;
            // 
            // masterDeletePickListItemPictureBox
            // 
            this.masterDeletePickListItemPictureBox.Image = Lorvolin.GMProgrammer.GMStartPage.Properties.Resources.EditDelete;
            resources.ApplyResources(this.masterDeletePickListItemPictureBox, "masterDeletePickListItemPictureBox");
            this.masterDeletePickListItemPictureBox.Name = "masterDeletePickListItemPictureBox";
            this.masterDeletePickListItemPictureBox.TabStop = false;
            // 
            // masterPickListItemIconPictureBox
            // 
            this.masterPickListItemIconPictureBox.Image = Lorvolin.GMProgrammer.GMStartPage.Properties.Resources.FileOpen;
            resources.ApplyResources(this.masterPickListItemIconPictureBox, "masterPickListItemIconPictureBox");
            this.masterPickListItemIconPictureBox.Name = "masterPickListItemIconPictureBox";
            this.masterPickListItemIconPictureBox.TabStop = false;
            // 
            // rcentProjectsLabel
            // 
            resources.ApplyResources(this.rcentProjectsLabel, "rcentProjectsLabel");
            this.rcentProjectsLabel.ForeColor = System.Drawing.Color.White;
            this.rcentProjectsLabel.Name = "rcentProjectsLabel";
            // 
            // closePageAfterProjectLoadCheckBox
            // 
            resources.ApplyResources(this.closePageAfterProjectLoadCheckBox, "closePageAfterProjectLoadCheckBox");
            this.closePageAfterProjectLoadCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.closePageAfterProjectLoadCheckBox.ForeColor = System.Drawing.Color.White;
            this.closePageAfterProjectLoadCheckBox.Name = "closePageAfterProjectLoadCheckBox";
            this.closePageAfterProjectLoadCheckBox.UseVisualStyleBackColor = false;
            this.closePageAfterProjectLoadCheckBox.CheckedChanged += new System.EventHandler(this.OnClosePageAfterProjectLoadCheckBoxCheckedChanged);
            // 
            // showPageOnStartupCheckBox
            // 
            resources.ApplyResources(this.showPageOnStartupCheckBox, "showPageOnStartupCheckBox");
            this.showPageOnStartupCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.showPageOnStartupCheckBox.ForeColor = System.Drawing.Color.White;
            this.showPageOnStartupCheckBox.Name = "showPageOnStartupCheckBox";
            this.showPageOnStartupCheckBox.UseVisualStyleBackColor = false;
            this.showPageOnStartupCheckBox.CheckedChanged += new System.EventHandler(this.OnShowPageOnStartupCheckBoxCheckedChanged);
            // 
            // basicOperationsPanel
            // 
            this.basicOperationsPanel.BackColor = System.Drawing.Color.Transparent;
            this.basicOperationsPanel.Controls.Add(this.versionInfoLinkLabel);
            this.basicOperationsPanel.Controls.Add(this.VersionInfopictureBox);
            this.basicOperationsPanel.Controls.Add(this.versionUPPictureBox);
            this.basicOperationsPanel.Controls.Add(this.versionUplinkLabel);
            this.basicOperationsPanel.Controls.Add(this.sourceUploadLinkLabel);
            this.basicOperationsPanel.Controls.Add(this.basicOperationsLabel);
            this.basicOperationsPanel.Controls.Add(this.sourceUploadPictureBox);
            this.basicOperationsPanel.Controls.Add(this.newProjectPictureBox);
            this.basicOperationsPanel.Controls.Add(this.openProjectPictureBox);
            this.basicOperationsPanel.Controls.Add(this.openProjectLinkLabel);
            this.basicOperationsPanel.Controls.Add(this.newProjectLinkLabel);
            resources.ApplyResources(this.basicOperationsPanel, "basicOperationsPanel");
            this.basicOperationsPanel.Name = "basicOperationsPanel";
            // 
            // versionInfoLinkLabel
            // 
            resources.ApplyResources(this.versionInfoLinkLabel, "versionInfoLinkLabel");
            this.versionInfoLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.versionInfoLinkLabel.LinkColor = System.Drawing.Color.White;
            this.versionInfoLinkLabel.Name = "versionInfoLinkLabel";
            this.versionInfoLinkLabel.TabStop = true;
            this.versionInfoLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.VersionInfolinkLabelLinkClicked);
            // 
            // VersionInfopictureBox
            // 
            resources.ApplyResources(this.VersionInfopictureBox, "VersionInfopictureBox");
            this.VersionInfopictureBox.Name = "VersionInfopictureBox";
            this.VersionInfopictureBox.TabStop = false;
            // 
            // versionUPPictureBox
            // 
            resources.ApplyResources(this.versionUPPictureBox, "versionUPPictureBox");
            this.versionUPPictureBox.Name = "versionUPPictureBox";
            this.versionUPPictureBox.TabStop = false;
            // 
            // versionUplinkLabel
            // 
            resources.ApplyResources(this.versionUplinkLabel, "versionUplinkLabel");
            this.versionUplinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.versionUplinkLabel.LinkColor = System.Drawing.Color.White;
            this.versionUplinkLabel.Name = "versionUplinkLabel";
            this.versionUplinkLabel.TabStop = true;
            this.versionUplinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.VersionUplinkLabelLinkClicked);
            // 
            // sourceUploadLinkLabel
            // 
            resources.ApplyResources(this.sourceUploadLinkLabel, "sourceUploadLinkLabel");
            this.sourceUploadLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.sourceUploadLinkLabel.LinkColor = System.Drawing.Color.White;
            this.sourceUploadLinkLabel.Name = "sourceUploadLinkLabel";
            this.sourceUploadLinkLabel.TabStop = true;
            this.sourceUploadLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnSourceUploadLinkLabelClicked);
            // 
            // basicOperationsLabel
            // 
            resources.ApplyResources(this.basicOperationsLabel, "basicOperationsLabel");
            this.basicOperationsLabel.ForeColor = System.Drawing.Color.White;
            this.basicOperationsLabel.Name = "basicOperationsLabel";
            // 
            // sourceUploadPictureBox
            // 
            this.sourceUploadPictureBox.Image = Lorvolin.GMProgrammer.GMStartPage.Properties.Resources.StartPageOpenArchiveFromPLC;
            resources.ApplyResources(this.sourceUploadPictureBox, "sourceUploadPictureBox");
            this.sourceUploadPictureBox.Name = "sourceUploadPictureBox";
            this.sourceUploadPictureBox.TabStop = false;
            // 
            // newProjectPictureBox
            // 
            this.newProjectPictureBox.Image = Lorvolin.GMProgrammer.GMStartPage.Properties.Resources.FileNew;
            resources.ApplyResources(this.newProjectPictureBox, "newProjectPictureBox");
            this.newProjectPictureBox.Name = "newProjectPictureBox";
            this.newProjectPictureBox.TabStop = false;
            // 
            // openProjectPictureBox
            // 
            this.openProjectPictureBox.Image = Lorvolin.GMProgrammer.GMStartPage.Properties.Resources.FileOpen;
            resources.ApplyResources(this.openProjectPictureBox, "openProjectPictureBox");
            this.openProjectPictureBox.Name = "openProjectPictureBox";
            this.openProjectPictureBox.TabStop = false;
            // 
            // openProjectLinkLabel
            // 
            resources.ApplyResources(this.openProjectLinkLabel, "openProjectLinkLabel");
            this.openProjectLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.openProjectLinkLabel.LinkColor = System.Drawing.Color.White;
            this.openProjectLinkLabel.Name = "openProjectLinkLabel";
            this.openProjectLinkLabel.TabStop = true;
            this.openProjectLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnOpenProjectFileLinkLabelClicked);
            // 
            // newProjectLinkLabel
            // 
            resources.ApplyResources(this.newProjectLinkLabel, "newProjectLinkLabel");
            this.newProjectLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.newProjectLinkLabel.LinkColor = System.Drawing.Color.White;
            this.newProjectLinkLabel.Name = "newProjectLinkLabel";
            this.newProjectLinkLabel.TabStop = true;
            this.newProjectLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnNewProjectLinkLabelClicked);
            // 
            // StartPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.enableScroll);
            this.Controls.Add(this.startPagePictureBox);
            this.DoubleBuffered = true;
            this.Name = "StartPageView";
            ((System.ComponentModel.ISupportInitialize)(this.startPagePictureBox)).EndInit();
            this.startPagePictureBox.ResumeLayout(false);
            this.startPagePictureBox.PerformLayout();
            this.rcentProjectsPanel.ResumeLayout(false);
            this.rcentProjectsPanel.PerformLayout();
            this.masterPickListItemPanel.ResumeLayout(false);
            this.masterPickListItemPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.masterPinPickListItemPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.masterDeletePickListItemPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.masterPickListItemIconPictureBox)).EndInit();
            this.basicOperationsPanel.ResumeLayout(false);
            this.basicOperationsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VersionInfopictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.versionUPPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceUploadPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newProjectPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openProjectPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        #endregion
    }
}
