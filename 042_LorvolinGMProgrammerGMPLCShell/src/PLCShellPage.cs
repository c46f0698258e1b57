using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.Controls.Controls;

using System.Linq;

namespace Lorvolin.GMProgrammer.GMPLCShell
{
	/// <summary>
	/// PLC shell tab page (tab page for PLC shell connector editor)
	/// </summary>
	internal partial class PLCShellPage : System.Windows.Forms.UserControl, IEditorPage
	{
		#region Globals
		/// <summary>
		/// The PLC shell editor
		/// </summary>
		PLCShellPageEditor editor = null;

		/// <summary>
		/// Last used commands
		/// </summary>
		string[] lastCommands = null;

		/// <summary>
		/// The name page
		/// </summary>
		public string PageName => Lorvolin.GMProgrammer.GMCommon.Properties.Resources.PlcShellPageName;



        /// <summary>
        /// The icon
        /// </summary>
        public Icon Icon => null;

		/// <summary>
		/// The control
		/// </summary>
		public System.Windows.Forms.Control Control => this;

		/// <summary>
		/// The page identifier
		/// </summary>
		public string PageIdentifier
		{
			get
			{
				return "PLCShellPage";
			}
		}
		/// <summary>
		/// Has online mode
		/// </summary>
		public bool HasOnlineMode
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region Contruction
		/// <summary>
		/// Create a new instance of this class
		/// </summary>
		/// <param name="pLCShellPageEditor">The editor of the invoking connector</param>
		public PLCShellPage(PLCShellPageEditor pLCShellPageEditor)
		{
			this.InitializeComponent();
			// Leaving the page gives up the shared connection that ExecuteBrowserCommand opens
			// with this page as the owner.
			this.Leave += new EventHandler(this.OnPlcShellPageLeave);
			this.editor = pLCShellPageEditor;
		}
		#endregion

		#region Operations
		/// <summary>
		/// saves contents (for Interface IEditorPage)
		/// </summary>
		internal void Save(bool bCommit)
		{
		}
		/// <summary>
		/// refreshes contents (for Interface IEditorPage)
		/// </summary>
		internal void Reload()
		{
		}
		/// <summary>
		/// occures when the pageeditor is left
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="args">The argument of the event</param>
		private void OnPlcShellPageLeave(object sender, EventArgs args)
		{
			// There is nothing to release if no device was resolved or it is not connected.
			if (this.onlineDevice == null || !this.onlineDevice.IsConnected)
				return;

			// The disconnect passes this page as the owner, matching the SharedConnect(this) call
			// in ExecuteBrowserCommand.
			IOnlineDevice3 onlineDevice3 = (IOnlineDevice3)onlineDevice;
			onlineDevice3.SharedDisconnect(this);
		}
		/// <summary>
		/// occurs when the logged in device context changes
		/// </summary>
		/// <param name="sender">
		/// sender of the event
		/// </param>
		/// <param name="args">
		/// eventargs from the event
		/// </param>
		private void OnCommunicationPageActivePathChanged(object sender, EventArgs args)
		{
			// Clearing these makes the next command resolve the device again and makes the next
			// dialog open load its list again.
			this.onlineDevice = null;
			this.boolInitialized = false;
			this.lastCommands = new string[0];
		}
		/// <summary>
		/// global var for output text delete handling
		/// </summary>
		private static int maxLINES = 5000;
		/// <summary>
		/// delete output text after more then 5000 lines
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="args">The argument of the event</param>
		private void OnCommandOutputTextBoxTextChanged(object sender, EventArgs args)
		{
			// Keeps only the newest maxLINES lines. For example, 5003 lines are copied from index
			// 3, leaving 5000. Setting Lines raises TextChanged again, but the count is then at
			// the limit, so the trim does not repeat.
			if (commandOutputTextBox.Lines.Length > maxLINES)
			{
				string[] strNewLines = new string[maxLINES];
				Array.Copy(commandOutputTextBox.Lines, commandOutputTextBox.Lines.Length - maxLINES, strNewLines, 0, maxLINES);
				commandOutputTextBox.Lines = strNewLines;
			}
			// Moves the caret to the end so the newest output stays in view after every change.
			this.commandOutputTextBox.SelectionStart = this.commandOutputTextBox.Text.Length;
			this.commandOutputTextBox.ScrollToCaret();
		}
		/// <summary>
		/// Handling for clicking at "Select standard command" button.
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The argument of the event</param>

		private void OnCommandButtonClick(object sender, System.EventArgs e)
		{
			if (onlineDevice == null)
			{
				// The device is resolved lazily and read-only, and only if the frame's device
				// implements IDeviceObject6.
				IDeviceObject6 deviceObject = editor.GetDevice(false) as IDeviceObject6;
				if (deviceObject != null)
				{
					onlineDevice = SystemInstances.OnlineMgr.GetOnlineDevice(deviceObject.MetaObject.ObjectGuid) as IOnlineDevice9;
				}
			}
			if (onlineDevice == null)
			{
				SystemInstances.MessageService.Information(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.PlcShellErr_NotConnected, "PlcShellErr_NotConnected", new object[0]);
				return;
			}

			// The first argument is true until a command list has been stored from the dialog.
			dialog = new SelectStandardCommandDialog(!boolInitialized, this.onlineDevice);
			dialog.Initialize(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.PlcShellInsertStandardCommand, lastCommands);
			DialogResult ret = dialog.ShowDialog(this);
			switch (ret)
			{
				case DialogResult.Cancel:
					break;
				case DialogResult.Abort:
					// Abort clears the flag, so the next dialog open is treated as the first one
					// again.
					boolInitialized = false;
					break;
				default:
					// The dialog's BrowserCommands are cached only on the first accepted dialog.
					if (!boolInitialized)
					{
						lastCommands = dialog.BrowserCommands;
						boolInitialized = true;
					}
					// A null or empty selection leaves the combo box unchanged.
					if (dialog.GetSelectedCommand() != null && dialog.GetSelectedCommand() != string.Empty)
					{
						// A selection is added to the top of the list only once, so repeated picks
						// create no duplicates.
						if (!this.commandComboBox.Items.Contains(dialog.GetSelectedCommand()))
						{
							this.commandComboBox.Items.Insert(0, dialog.GetSelectedCommand());
						}

						this.commandComboBox.Text = dialog.GetSelectedCommand();
						this.commandComboBox.Focus();
					}
					break;
			}
		}

        /// <summary>
        /// occurs when enter is pressed.
        /// </summary>
        /// <param name="sender">
        /// sender of the event.
        /// </param>
        /// <param name="e">
        /// keyargs from the event.
        /// </param>
        private void OnEditCommand(object sender, KeyPressEventArgs e)
        {
            // Only Enter sends the command; other keys are left to the combo box.
            if (!e.KeyChar.Equals(Convert.ToChar(Keys.Return)))
                return;
            this.ExecuteBrowserCommand(this.commandComboBox.Text);
        }
        /// <summary>
        /// Get the CommandList from the shell via the command getcmdlist.
        /// </summary>
        private void GetPLCCommandList()
        {
            IProgressCallback raiseProgress = null;
            bool boolCancel = false;
            try
            {
                // Runs getcmdlist synchronously and stores its lines in lastCommands, minus the
                // entries in DeleteCmd.
                IPLCShellServiceHandler shellServiceHandler = onlineDevice.CreatePLCShellServiceHandler();
                raiseProgress = SystemInstances.Engine.StartLengthyOperation();
                raiseProgress.Abortable = true;
                raiseProgress.NextTask("Execute command", 1, string.Empty);
                raiseProgress.TaskProgress(string.Empty, 0);

                IAsyncResult result = shellServiceHandler.BeginExecuteShellCommand(null, shellServiceHandler, "getcmdlist");
                //wait for terminate of command
                while(!result.IsCompleted && !boolCancel)
                {
                    if(raiseProgress.Aborting)
                    {
                        boolCancel = true;
                        raiseProgress.NextTask("Cancel command", 1, string.Empty);
                        raiseProgress.TaskProgress(string.Empty, 0);
                        shellServiceHandler.CancelCommand(result);
                    }
                    // Pumps messages while waiting, so the abort on the progress dialog can be
                    // noticed.
                    Application.DoEvents();
                }
                // After a cancel the progress bar is not completed. Any exception from
                // EndExecuteShellCommand is then reported as a cancellation.
                if (!boolCancel)
                {
                    raiseProgress.TaskProgress(string.Empty, 1);
                }
                
                string strResult = shellServiceHandler.EndExecuteShellCommand(result);
                // An empty reply keeps the previous lastCommands.
                if(strResult != string.Empty)
                {
                    ArrayList outputlines = new ArrayList();
                    // StringSplitOptions.None keeps empty entries, so a trailing line break gives
                    // a final empty string. Lines that name an entry of DeleteCmd are left out.
                    outputlines.AddRange(strResult.Split(new string[] { "\r\n" }, StringSplitOptions.None).Where(line => !DeleteCmd.Contains(line.Trim())).ToArray());
                    lastCommands = new string[outputlines.Count];
                    outputlines.CopyTo(lastCommands);
                }

            }
            catch (Exception excep)
            {
                if(boolCancel)
                {
                    SystemInstances.MessageService.Error(excep.Message, "Error_ExecutionHasBeenCancelled", new object[0]);
                }
                else
                {
                    SystemInstances.MessageService.Error(String.Format(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.PlcShellErr_ExecuteCommandFailed, excep.Message), "PlcShellErr_ExecuteCommandFailed", new object[0]);
                }
            }
            finally
            {
                if (raiseProgress != null)
                {
                    raiseProgress.Finish();
                }
            }
        }

        /// <summary>
        /// Executes a command directly from the input textbox. The output will be written to the outputwindow.
        /// </summary>
        private void ExecuteBrowserCommand(String stCommand)
        {
            // An empty command does nothing and writes no output.
            if (stCommand == null || stCommand == String.Empty)
                return;

            IProgressCallback raiseProgress = null;
            bool boolCancel = false;
            // Every exit path below sets the cursor back to the default.
            this.Cursor = Cursors.WaitCursor;

            if (onlineDevice == null)
            {
                IDeviceObject6 deviceObject = editor.GetDevice(false) as IDeviceObject6;
                if (deviceObject != null)
                {
                    onlineDevice = SystemInstances.OnlineMgr.GetOnlineDevice(deviceObject.MetaObject.ObjectGuid) as IOnlineDevice9;
                }
            }
            if (onlineDevice == null)
            {
                this.Cursor = Cursors.Default;
                SystemInstances.MessageService.Error(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.PlcShellErr_NotConnected, "PlcShellErr_NotConnected", new object[0]);
                return;
            }
            if (!onlineDevice.IsConnected)
            {
                try
                {
                    // Input is disabled while the silent connect runs, and the finally block
                    // enables it again.
                    this.selectStandardCommandButton.Enabled = false;
                    this.commandComboBox.Enabled = false;
                    // Connect silently
                    IOnlineDevice3 onlineDevice3 = (IOnlineDevice3)onlineDevice;
                    onlineDevice3.SharedConnect(this);
                }
                catch (Exception excep)
                {
                    // A login failure marked as silent returns without a message.
                    if((excep is InteractiveLoginFailedException) && ((InteractiveLoginFailedException)excep).ShouldBeHandledSilently)
                    {
                        return;
                    }
                    // There occured an exception
                    SystemInstances.MessageService.Error(excep.Message, "Error_ExecutingBrowserCommand", new object[0]);
                    return;
                }
                finally
                {
                    // The finally block also runs after a successful connect, and execution then
                    // continues below.
                    this.selectStandardCommandButton.Enabled = true;
                    this.commandComboBox.Enabled = true;
                    this.ActiveControl = this.commandComboBox;
                    this.Cursor = Cursors.Default;
                }
            }

            try
            {
                // The command list is fetched again before every command.
                GetPLCCommandList();
                // Commands listed in DeleteCmd are not sent to the controller. Only the separator
                // and the command text are echoed.
                if (DeleteCmd.Contains(stCommand))
                {
                    this.commandOutputTextBox.AppendText(Environment.NewLine + "----" + Environment.NewLine);
                    this.commandOutputTextBox.AppendText(this.commandComboBox.Text + Environment.NewLine + Environment.NewLine);
                    return;
                }
                boolCancel = false;
                IPLCShellServiceHandler shellServiceHandler = onlineDevice.CreatePLCShellServiceHandler();
                raiseProgress = SystemInstances.Engine.StartLengthyOperation();
                raiseProgress.Abortable = true;
                raiseProgress.NextTask("Execute command", 1, string.Empty);
                raiseProgress.TaskProgress(string.Empty, 0);

                IAsyncResult result = shellServiceHandler.BeginExecuteShellCommand(null, shellServiceHandler, stCommand);
                //wait for terminate of command
                while (!result.IsCompleted && !boolCancel)
                {
                    if (raiseProgress.Aborting)
                    {
                        boolCancel = true;
                        raiseProgress.NextTask("Cancel command", 1, string.Empty);
                        raiseProgress.TaskProgress(string.Empty, 0);
                        shellServiceHandler.CancelCommand(result);
                    }
                    Application.DoEvents();
                }
                if (!boolCancel)
                {
                    raiseProgress.TaskProgress(string.Empty, 1);
                }

                // Get the return value
                string strResult = shellServiceHandler.EndExecuteShellCommand(result);

                // First line
                if (commandOutputTextBox.Text != null && commandOutputTextBox.Text != string.Empty)
                {
                    commandOutputTextBox.AppendText(Environment.NewLine + "----" + Environment.NewLine);
                }

                // Write the command
                commandOutputTextBox.AppendText(this.commandComboBox.Text + Environment.NewLine + Environment.NewLine);

                // Write the result
                if (strResult != string.Empty)
                {
                    commandOutputTextBox.AppendText(strResult + Environment.NewLine);
                }
                else
                {
                    commandOutputTextBox.AppendText(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.PlcShell_CommandExecuted + Environment.NewLine);
                }
            }
            catch (Exception excep)
            {
                if (boolCancel)
                {
                    SystemInstances.MessageService.Error(excep.Message, "Error_ExecutionHasBeenCancelled", new object[0]);
                }
                else
                {
                    SystemInstances.MessageService.Error(String.Format(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.PlcShellErr_ExecuteCommandFailed, excep.Message), "PlcShellErr_ExecuteCommandFailed", new object[0]);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
                this.ActiveControl = this.commandComboBox;
                if (raiseProgress != null)
                {
                    raiseProgress.Finish();
                }
            }
        }
        #endregion

        /// <summary>
        /// These names are removed from the fetched command list, and ExecuteBrowserCommand does
        /// not send them.
        /// </summary>
        private static string[] deleteCmd = new string[] { "?", "getcmdlist", "mem", "reflect", "applist",
            "pid", "pinf", "startprg", "stopprg", "resetprg", "resetprgcold", "reload", "getprgprop",
            "getprgstat", "plcload", "rtsinfo", "channelinfo", "rtc-get", "rtc-set", "showsecuritysettings",
            "cert-gendhparams", "cert-createcsr", "cert-import", "cert-export", "saveretains", "restoreretains" };

        /// <summary>
        /// The setter replaces the list for every instance of the page.
        /// </summary>
        public static string[] DeleteCmd { get => deleteCmd; set => deleteCmd = value; }

        private SelectStandardCommandDialog dialog;

        /// <summary>
		/// indicates that dialog has been initialized at first time
		/// </summary>
		bool boolInitialized;
		#region Controls
		/// <summary>
		/// The onlineDevice
		/// </summary>
		IOnlineDevice9 onlineDevice;
		#endregion
    }
}
