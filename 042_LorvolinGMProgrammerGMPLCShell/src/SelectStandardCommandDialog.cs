/*
 * A modal WinForms dialog lists PLC shell commands and lets the user pick one. Built with the
 * fetch flag and a device, it disables its controls when shown, connects if needed and sends
 * "getcmdlist" asynchronously through a shell service handler. The callback splits the reply into
 * lines, drops names found in PLCShellPage.DeleteCmd, then fills the list and lastCommands.
 * Without the flag, callers fill the list through Initialize. Closing asks the handler to cancel
 * while a fetch is still marked pending and releases the shared connection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Online;
using static _3S.ElreVia.Core.SystemInstances;

namespace Lorvolin.GMProgrammer.GMPLCShell
{
    public class SelectStandardCommandDialog : Form
    {
        private String stringErrorMessage = String.Empty;

        /// <summary>
        /// When true and a device is given, showing the dialog fetches commands; the callback
        /// clears it after a non-empty reply, so the close handler then skips cancelling.
        /// </summary>
        private bool            boolGetCommands;
        /// <summary>
        /// Shared by BrowserCommands, both Initialize overloads and the callback, which replaces it
        /// with the fetched list.
        /// </summary>
        private String[] lastCommands = null;

        private IOnlineDevice9 onlineDevice = null;

        /// <summary>
        /// The pending request; the callback compares results against it to tell the current
        /// request from others, and resets it to null once handled.
        /// </summary>
        private IAsyncResult        asyncResult;
        private IPLCShellServiceHandler     plcShellServiceHandler;

        private ListBox standardCommandsListBox;
        private Button okButton;
        private Button cancelButton;
        private System.ComponentModel.IContainer components = null;

        public SelectStandardCommandDialog(bool bGetCommands, 
                            IOnlineDevice9 onlineDevice)
        {
            InitializeComponent();

            boolGetCommands = bGetCommands;
            this.onlineDevice = onlineDevice;
            // OK stays disabled until the list's selected value first changes.
            okButton.Enabled = false;
            Shown += new EventHandler(OnDialogShown);
            this.FormClosed += new FormClosedEventHandler(OnDialogFormClosed);
        }

        public String[] BrowserCommands
        {
            get { return lastCommands; }
            set { lastCommands = value; }
        }
        public String ErrorMessage
        {
            get { return stringErrorMessage; }
        }

        /// <summary>
        /// Appends lastCommands, for example as set through BrowserCommands, without clearing
        /// existing items; a null list adds nothing.
        /// </summary>
        internal void Initialize()
        {
            if (lastCommands == null)
                return;

            this.standardCommandsListBox.Items.AddRange(lastCommands);
        }

        /// <summary>
        /// The title is set first, so even a null or empty array changes the caption; null keeps
        /// the old lastCommands, while an empty array replaces it but adds no items.
        /// </summary>
        internal void Initialize(String stDialogTitel, String[] astCommands)
        {

            this.Text = stDialogTitel;
            if (astCommands == null)
                return;

            lastCommands = astCommands;
            if (lastCommands.Length == 0)
                return;

            this.standardCommandsListBox.Items.AddRange(lastCommands);
        }

        /// <summary>
        /// Returns null when nothing is selected.
        /// </summary>
        internal String GetSelectedCommand()
        {
            return (String)this.standardCommandsListBox.SelectedItem;
        }


        private void OnDialogShown(object sender, EventArgs e)
        {
            // Without the flag or a device, the dialog only shows what Initialize put in the list.
            if (!boolGetCommands || (onlineDevice == null))
                return ;

            // Everything is disabled while fetching so only placeholder text is shown; Cancel
            // comes back once the request is sent.
            standardCommandsListBox.Enabled = false;
            okButton.Enabled = false;
            cancelButton.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            // The connection is taken with SharedConnect(this) and released with
            // SharedDisconnect(this) by the callback or the close handler.
            if (!onlineDevice.IsConnected)
            {
                try
                {
                    standardCommandsListBox.Items.Clear();
                    standardCommandsListBox.Items.Add(GMCommon.Properties.Resources.TryToConnect);
                    onlineDevice.SharedConnect(this);
                }
                catch (Exception ex)
                {
                    this.Cursor = Cursors.Default;
                    this.DialogResult = DialogResult.Abort;
                    this.Close();
                    // A login failure marked as silent closes the dialog with Abort and shows no
                    // message.
                    if ((ex is InteractiveLoginFailedException) && 
                        (ex as InteractiveLoginFailedException).ShouldBeHandledSilently)
                        return;
                    MessageService.Error(ex.Message, "Error_NoConnectionToDevice");
                    return;
                }
            }

            plcShellServiceHandler = onlineDevice.CreatePLCShellServiceHandler();

            standardCommandsListBox.Items.Clear();
            standardCommandsListBox.Items.Add(GMCommon.Properties.Resources.PlcShellInfo_ReadCommands);

            // The handler is passed as the async state so the callback can end the request on it.
            asyncResult = plcShellServiceHandler.BeginExecuteShellCommand(
                                                        new AsyncCallback(CBExecuteBrowserCommand),
                                                        plcShellServiceHandler, "getcmdlist");
            cancelButton.Enabled = true;

            // A request that completed synchronously is handled here directly.
            if (!asyncResult.CompletedSynchronously)
                return;
            CBExecuteBrowserCommand(asyncResult);
        }

        private void OnDialogFormClosed(object sender, FormClosedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            // Cancel is requested only while the flag is still set, that is before a non-empty
            // reply arrived.
            if (boolGetCommands && (onlineDevice != null) 
                                    && onlineDevice.IsConnected 
                                    && (plcShellServiceHandler != null))
            {
                plcShellServiceHandler.CancelCommand(asyncResult);
            }
            if ((onlineDevice != null) && onlineDevice.IsConnected)
                onlineDevice.SharedDisconnect(this);

            // Both handlers are detached so a later show or close of this instance runs neither
            // again.
            this.Shown -= new EventHandler(OnDialogShown);
            this.FormClosed -= new FormClosedEventHandler(OnDialogFormClosed);
        }

        /// <summary>
        /// Results other than the stored one are only ended, with errors reported; the stored one
        /// is parsed into the list. List and Cancel are re-enabled first, while OK still waits for
        /// a selection.
        /// </summary>
        private void CBExecuteBrowserCommand(IAsyncResult asyncResult2)
        {
            standardCommandsListBox.Enabled = true;
            cancelButton.Enabled = true;
            if(asyncResult2 != this.asyncResult)
            {
                try
                {
                    IPLCShellServiceHandler asyncState = asyncResult2.AsyncState as IPLCShellServiceHandler;
                    if (asyncState != null)
                    {
                        asyncState.EndExecuteShellCommand(asyncResult2);
                    }
                }
                catch(Exception ex)
                {
                    MessageService.Error(ex.Message, "asyncStateIsNull", null);
                }
            }
            else
            {
                try
                {
                    IPLCShellServiceHandler asyncState = asyncResult2.AsyncState as IPLCShellServiceHandler;
                    IAsyncResult asyncResult = asyncResult2;
                    if(asyncState != null)
                    {
                        string stReturn = asyncState.EndExecuteShellCommand(asyncResult);
                        // An empty reply leaves the placeholder text in the list and the fetch
                        // flag set.
                        if (stReturn != String.Empty) 
                        {
                            System.Collections.ArrayList arrayListCommands = new System.Collections.ArrayList();
                            // StringSplitOptions.None keeps empty entries, so a reply ending in
                            // "\r\n" gives an empty last item. Lines that name an entry of
                            // PLCShellPage.DeleteCmd are left out.
                            arrayListCommands.AddRange(Array.FindAll(stReturn.Split(new String[] { "\r\n" }, StringSplitOptions.None), line => Array.IndexOf(PLCShellPage.DeleteCmd, line.Trim()) < 0));

                            // For a reply "a\r\nb\r\n" with neither name in DeleteCmd, the array
                            // gets three items, "a", "b" and "", which replace the placeholder.
                            lastCommands = new String[arrayListCommands.Count];
                            arrayListCommands.CopyTo(lastCommands);
                            standardCommandsListBox.Items.Clear();
                            standardCommandsListBox.Items.AddRange(lastCommands);
                            standardCommandsListBox.Refresh();
                            boolGetCommands = false;
                        }
                    }
                    this.asyncResult = null;
                }
                catch(Exception ex)
                {
                    // A failure closes the dialog with Abort before the error is shown.
                    this.DialogResult = DialogResult.Abort;
                    this.Close();
                    MessageService.Error(ex.Message, "Error_CallbackBrowserCommand");
                    this.asyncResult = null;
                }
                finally 
                {
                    // On every path of the current result, the wait cursor is dropped and the
                    // shared connection released.
                    this.Cursor = Cursors.Default;
                    if ((onlineDevice != null) && onlineDevice.IsConnected)
                        onlineDevice.SharedDisconnect(this);
                }
            }
        }

        private void OnCommandListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            // OK is enabled on the first selection change and never disabled again here.
            if (!okButton.Enabled)
                this.okButton.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from resources; both buttons carry a DialogResult, so clicking
        /// them, Enter or Esc closes the modal dialog with OK or Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectStandardCommandDialog));
            this.standardCommandsListBox = new ListBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // standardCommandsListBox
            // 
            this.standardCommandsListBox.FormattingEnabled = true;
            resources.ApplyResources(this.standardCommandsListBox, "standardCommandsListBox");
            this.standardCommandsListBox.Name = "standardCommandsListBox";
            this.standardCommandsListBox.SelectedValueChanged += new EventHandler(this.OnCommandListBoxSelectedValueChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // SelectStandardCommandDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.standardCommandsListBox);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectStandardCommandDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
