/*
 * Lets the user either register a server certificate and private key file pair on the connected
 * device or delete them, choosing with two radio buttons. Registering copies both files on a
 * background task to the targets held in the text boxes' Tag values, then sends a tagged service
 * and reads a result code. Meanwhile the modal CertExcuteSplash blocks the OK handler until
 * something closes it. Deleting sends the same service with a different value, synchronously on
 * the UI thread. The resultUint field carries the register result from the task back to the
 * handler, and closing the dialog ends the online session with EndAsync.
 */
namespace Lorvolin.GMProgrammer.GMFTP.SSLTLS
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Online;
    using Lorvolin.GMProgrammer.GMCommon;
    using Lorvolin.GMProgrammer.GMCommon.Properties;
    using ContentAlignment = _3S.ElreVia.Core.Online.ContentAlignment;

    // Dialog for the registration and deletion of the server certificate and private key files.
    public class SSLTLSCertManageDialog : Form
    {
        private const long TEMPVENDORID = 5801L;

        /// <summary>
        /// Success code; any other value read from the result tag is reported as an error in both
        /// the register and delete paths.
        /// </summary>
        private const uint RESULTOK = 0;

        /// <summary>
        /// These four constants all equal 1. TEMPCOMMANDSETDATETIME is the command passed to
        /// CreateService and checked in the reply header, and it is also the base of the value
        /// written: 1 to register, 1 + 1 = 2 to delete. TEMPTAGSETYEAR is the tag written and
        /// TEMPTAGSETRESULT is the reply tag read.
        /// </summary>
        private const int TEMPCOMMANDSETDATETIME = 1;
        private const int TEMPTAGSETRESULT = 1;
        private const int TEMPTAGGETRESULT = 1;
        private const int TEMPTAGSETYEAR = 1;

        /// <summary>
        /// One splash instance serves every register attempt; a form shown with ShowDialog is
        /// hidden rather than disposed when closed, so it can be shown again.
        /// </summary>
        private CertExcuteSplash splash = new CertExcuteSplash();

        /// <summary>
        /// Upload list rebuilt on each register click: Item1 is the chosen local file and Item2 the
        /// target taken from the text box Tag, certificate first, then key.
        /// </summary>
        private List<Tuple<string, string>> path = new List<Tuple<string, string>>();
        /// <summary>
        /// Register result written by the background task and read after the splash closes; 0 means
        /// success, and the starting value 0xFFFF means no result tag has been read.
        /// </summary>
        private uint resultUint = 0xFFFF;

        private RadioButton RegisterRadioButton;
        private RadioButton DeleteRadioButton;
        private Label CertificateLabel;
        private Label PrivateKeyLabel;
        private TextBox PrivateKeyTextBox;
        private Button ReferenceButton1;
        private Button ReferenceButton2;
        private Label ActionCategoryLable;
        private Button OK;
        private Button Cancel;
        private TextBox CertificateTextBox;

        public SSLTLSCertManageDialog()
        {
            InitializeComponent();
        }

        // OK button state change.
        private void OKButtonEnabledChanged()
        {
            // Only acts in register mode, where OK needs both paths filled; in delete mode OK is
            // left as RadioButtonCheckdChange set it.
            if (this.RegisterRadioButton.Checked)
            {
                if (string.IsNullOrEmpty(this.CertificateTextBox.Text)
                    || string.IsNullOrEmpty(this.PrivateKeyTextBox.Text))
                {
                    this.OK.Enabled = false;
                }
                else
                {
                    this.OK.Enabled = true;
                }
            }
        }

        // Activate BrowseButton when the registered RadioButton is selected,
        // and activate the OK button when CertificateTextBox and PrivateKeyTextBox has information.
        // Activate the OK button when the DeleteRadioButton is selected.
        private void RadioButtonCheckdChange(object sender, EventArgs e)
        {
            // Only RegisterRadioButton's CheckedChanged is wired, but it fires both when it
            // becomes checked and when choosing Delete unchecks it, so this runs for either
            // choice.
            if (this.RegisterRadioButton.Checked)
            {
                this.ReferenceButton1.Enabled = true;
                this.ReferenceButton2.Enabled = true;

                this.OKButtonEnabledChanged();
            }
            else if (this.DeleteRadioButton.Checked)
            {
                this.ReferenceButton1.Enabled = false;
                this.ReferenceButton2.Enabled = false;

                this.OK.Enabled = true;
            }
        }

        // How to get the path for uploading certificate.
        private void CertFileBrowerClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Title = Resources.CERT_FILE_DIALOG_TITLE,
                Filter = Resources.CERT_FILE_DIALOG_FILTER,
                DefaultExt = "pem",
                Multiselect = false,
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // A file over 8192 bytes is rejected and the text box keeps its earlier path; a
                // file of exactly 8192 bytes is accepted.
                if (openFileDialog.OpenFile().Length > 8192L)
                {
                    SystemInstances.Engine.MessageService.Error(Resources.MESSAGE_ERROR_FILE_LARGE);
                }
                else
                {
                    CertificateTextBox.Text = openFileDialog.FileName;
                    OKButtonEnabledChanged();
                }
            }
        }

        // How to get the path for uploading private key.
        private void KeyFileBrowerClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Title = Resources.KEY_FILE_DIALOG_TITLE,
                Filter = Resources.KEY_FILE_DIALOG_FILTER,
                DefaultExt = "pem",
                Multiselect = false,
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Same 8192-byte limit as the certificate browse.
                if (openFileDialog.OpenFile().Length > 8192L)
                {
                    SystemInstances.Engine.MessageService.Error(Resources.MESSAGE_ERROR_FILE_LARGE);
                }
                else
                {
                    PrivateKeyTextBox.Text = openFileDialog.FileName;
                    OKButtonEnabledChanged();
                }
            }
        }

        // Execute registration and deletion processing of SSL / TLS server certificate authentication. 
        private void OKButtonClick(object sender, EventArgs e)
        {
            // If no device can be reached, the click does nothing and shows no message.
            if (OnlineCommunications.CanConnectDevice())
            {
                if (this.RegisterRadioButton.Checked)
                {
                    // The Tag strings set in InitializeComponent, "FTP/cert" and "FTP/key", become
                    // the target names handed to TriggerFileDownload.
                    Tuple<string, string> tuplePath = Tuple.Create(this.CertificateTextBox.Text, this.CertificateTextBox.Tag.ToString());
                    Tuple<string, string> tupleKeyPath = Tuple.Create(this.PrivateKeyTextBox.Text, this.PrivateKeyTextBox.Tag.ToString());
                    this.path.Clear();
                    this.path.Add(tuplePath);
                    this.path.Add(tupleKeyPath);

                    try
                    {
                        // Runs on a thread-pool thread, so each change to the splash is posted
                        // back with BeginInvoke; the service is sent only if FarmwareFileDownload
                        // returns true.
                        Task downloadCertFileTask = new Task(() =>
                        {
                            MethodInvoker closeSplash = new MethodInvoker(Closesplash);
                            MethodInvoker setLable = new MethodInvoker(SetLable);
                            if (this.FarmwareFileDownload(closeSplash))
                            {
                                // Switches the splash caption from transfer to applying before the
                                // service call.
                                this.BeginInvoke(setLable);
                                ITaggedServiceWriter serviceWriter =
                                    OnlineCommunications.OnlineDevice.CreateService(380174598L, TEMPCOMMANDSETDATETIME);
                                // Writes 1 into the tag here; the delete path builds the same
                                // service but writes 2.
                                serviceWriter.AddDataTag(TEMPTAGSETYEAR, ContentAlignment.Align40).Write(TEMPCOMMANDSETDATETIME);
                                IServiceReader reader = OnlineCommunications.OnlineDevice.ExecuteService(serviceWriter);
                                // A reply is used only when its header shows group 390 and command
                                // 1; otherwise resultUint is left unchanged and the splash is
                                // closed by the continuation.
                                if (reader.Header.CommandGroup == 390L)
                                {
                                    if (reader.Header.Command == TEMPCOMMANDSETDATETIME)
                                    {
                                        foreach (IServiceTagReader tagReader in reader)
                                        {
                                            if (tagReader.TagId == TEMPTAGSETRESULT)
                                            {
                                                this.resultUint = tagReader.ReadUInt();
                                                this.BeginInvoke(closeSplash);
                                            }
                                        }
                                    }
                                }
                            }
                        });
                        downloadCertFileTask.Start();
                        // Closes the splash however the task ends, so the modal wait always returns.
                        downloadCertFileTask.ContinueWith(t =>
                        {
                            if (t.Exception != null)
                            {
                                SystemInstances.Engine.MessageService.Error(Resources.MESSAGE_ERROR_CERT_CREATE);
                            }

                            this.BeginInvoke(new MethodInvoker(Closesplash));
                        });

                        // ShowDialog blocks here until Closesplash runs, so OK stays disabled for
                        // the whole transfer and resultUint is read only after the splash has
                        // closed.
                        this.OK.Enabled = false;
                        this.Showsplash();
                        this.OK.Enabled = true;

                        // 0 shows the success message, ends the online session and closes the
                        // dialog. Any other value except 0xFFFF shows the error message, and
                        // 0xFFFF shows no message here.
                        if (this.resultUint == RESULTOK)
                        {
                            SystemInstances.Engine.MessageService.Information(Resources.MESSAGE_INFORMATION_CERT_CREATE);
                            OnlineCommunications.EndAsync();
                            this.Close();
                        }
                        else if (this.resultUint != 0xFFFF && this.resultUint != RESULTOK)
                        {
                            SystemInstances.Engine.MessageService.Error(Resources.MESSAGE_ERROR_CERT_CREATE);
                        }
                    }
                    catch
                    {
                        // no action
                    }
                }
                else if (this.DeleteRadioButton.Checked)
                {
                    // Set only once the result tag is read, so the finally block reports every
                    // other outcome (exception, wrong header, missing tag) as a delete error.
                    bool replied = false;
                    try
                    {
                        ITaggedServiceWriter serviceWriter =
                        OnlineCommunications.OnlineDevice.CreateService(380174598L, TEMPCOMMANDSETDATETIME);
                        // 1 + 1 = 2 is written here, against 1 in the register path; this call
                        // runs on the UI thread with no splash.
                        serviceWriter.AddDataTag(TEMPTAGSETYEAR, ContentAlignment.Align40).Write(TEMPCOMMANDSETDATETIME + TEMPCOMMANDSETDATETIME);
                        this.OK.Enabled = false;

                        // Execute the setting task because the setting can be completed immediately.
                        IServiceReader reader = OnlineCommunications.OnlineDevice.ExecuteService(serviceWriter);

                        if (reader.Header.CommandGroup == 390L)
                        {
                            if (reader.Header.Command == TEMPCOMMANDSETDATETIME)
                            {
                                foreach (IServiceTagReader tagReader in reader)
                                {
                                    if (tagReader.TagId == TEMPTAGSETRESULT)
                                    {
                                        uint result = tagReader.ReadUInt();
                                        replied = true;

                                        // 0 closes the dialog after the success message; any other
                                        // code leaves it open with OK enabled for another try.
                                        if (result == RESULTOK)
                                        {
                                            SystemInstances.Engine.MessageService.Information(Resources.MESSAGE_INFORMATION_CERT_DELETE);
                                            this.Close();
                                        }
                                        else
                                        {
                                            SystemInstances.Engine.MessageService.Error(Resources.MESSAGE_ERROR_CERT_DELETE);
                                            this.OK.Enabled = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // no action
                    }
                    finally
                    {
                        if (!replied)
                        {
                            SystemInstances.Engine.MessageService.Error(Resources.MESSAGE_ERROR_CERT_DELETE);
                            this.OK.Enabled = true;
                        }
                    }
                }
            }
        }

        // Display splash. 
        private void Showsplash()
        {
            this.splash.SetLable(false);
            // Shows the transfer caption first; ShowDialog then runs a modal loop on the UI
            // thread, which is where the posted BeginInvoke calls execute.
            this.splash.ShowDialog();
        }

        // Close splash.
        private void Closesplash()
        {
            // The task and its continuation can both post a close, so a later call finds the
            // splash hidden and does nothing.
            if (this.splash.Visible)
            {
                this.splash.Close();
            }
        }

        // Update the display of the splash control display character string. 
        private void SetLable()
        {
            this.splash.SetLable(true);
        }

        // Execute file transfer to other part.
        private bool FarmwareFileDownload(MethodInvoker closeSplash)
        {
            try
            {
                // Execute file transfer.
                foreach (Tuple<string, string> rowData in this.path)
                {
                    // Execute file transfer only for a specified path.
                    if (!rowData.Item1.Equals(string.Empty))
                    {
                        // The certificate goes before the key, so if the certificate transfer
                        // fails the key is not sent.
                        FileStream fileStream = new FileStream(rowData.Item1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        if (!OnlineCommunications.TriggerFileDownload(fileStream, rowData.Item2))
                        {
                            // Display the error for the user where the file transfer fails in addition.
                            SystemInstances.Engine.MessageService.Error(Resources.MESSAGE_ERROR_FILE_DOWNLOADFAILED);

                            // Close splash. 
                            this.BeginInvoke(closeSplash);

                            return false;
                        }
                    }
                    else
                    {
                        // An empty path ends the transfer with false and no message, and the
                        // splash is left for the task's continuation to close.
                        return false;
                    }
                }

                return true;
            }
            catch
            {
                // An exception, such as a file that can no longer be opened, is reported the same
                // way as a failed transfer.
                SystemInstances.Engine.MessageService.Error(Resources.MESSAGE_ERROR_FILE_DOWNLOADFAILED);

                // Close splash.
                this.BeginInvoke(closeSplash);

                return false;
            }
        }

        private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // The text boxes are read-only, so typing cannot edit them. Backspace or '.' clears
            // the path and re-checks OK, and every other key is swallowed by setting Handled.
            if (e.KeyChar.Equals('\b') || e.KeyChar.Equals('.'))
            {
                ((TextBox)sender).Text = string.Empty;
                this.OKButtonEnabledChanged();
            }
            else
            {
                e.Handled = true;
            }
        }

        private void SSLTLSCertManagementFromClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the dialog closes, including after a successful register that has
            // already called EndAsync.
            OnlineCommunications.EndAsync();
        }

        #region WindowsForm

        private IContainer components = null;

        // Resources release.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        // Initialize dialog.
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SSLTLSCertManageDialog));
            this.RegisterRadioButton = new RadioButton();
            this.DeleteRadioButton = new RadioButton();
            this.CertificateLabel = new Label();
            this.PrivateKeyLabel = new Label();
            this.PrivateKeyTextBox = new TextBox();
            this.ReferenceButton1 = new Button();
            this.ReferenceButton2 = new Button();
            this.ActionCategoryLable = new Label();
            this.OK = new Button();
            this.Cancel = new Button();
            this.CertificateTextBox = new TextBox();
            this.SuspendLayout();

            //
            // RegisterRadioButton
            //
            resources.ApplyResources(this.RegisterRadioButton, "RegisterRadioButton");
            this.RegisterRadioButton.Name = "RegisterRadioButton";
            this.RegisterRadioButton.TabStop = true;
            this.RegisterRadioButton.UseVisualStyleBackColor = true;
            this.RegisterRadioButton.CheckedChanged += new EventHandler(this.RadioButtonCheckdChange);

            //
            // DeleteRadioButton
            //
            resources.ApplyResources(this.DeleteRadioButton, "DeleteRadioButton");
            this.DeleteRadioButton.Name = "DeleteRadioButton";
            this.DeleteRadioButton.TabStop = true;
            this.DeleteRadioButton.UseVisualStyleBackColor = true;

            //
            // CertificateLabel
            //
            resources.ApplyResources(this.CertificateLabel, "CertificateLabel");
            this.CertificateLabel.Name = "CertificateLabel";

            //
            // PrivateKeyLabel
            //
            resources.ApplyResources(this.PrivateKeyLabel, "PrivateKeyLabel");
            this.PrivateKeyLabel.Name = "PrivateKeyLabel";

            //
            // PrivateKeyTextBox
            //
            resources.ApplyResources(this.PrivateKeyTextBox, "PrivateKeyTextBox");
            this.PrivateKeyTextBox.BackColor = SystemColors.Window;
            this.PrivateKeyTextBox.Name = "PrivateKeyTextBox";
            this.PrivateKeyTextBox.ReadOnly = true;
            this.PrivateKeyTextBox.Tag = "FTP/key";
            this.PrivateKeyTextBox.KeyPress += new KeyPressEventHandler(this.TextBoxKeyPress);

            //
            // ReferenceButton1
            //
            resources.ApplyResources(this.ReferenceButton1, "ReferenceButton1");
            this.ReferenceButton1.Name = "ReferenceButton1";
            this.ReferenceButton1.UseVisualStyleBackColor = true;
            this.ReferenceButton1.Click += new EventHandler(this.CertFileBrowerClick);

            //
            // ReferenceButton2
            //
            resources.ApplyResources(this.ReferenceButton2, "ReferenceButton2");
            this.ReferenceButton2.Name = "ReferenceButton2";
            this.ReferenceButton2.UseVisualStyleBackColor = true;
            this.ReferenceButton2.Click += new EventHandler(this.KeyFileBrowerClick);

            //
            // ActionCategoryLable
            //
            resources.ApplyResources(this.ActionCategoryLable, "ActionCategoryLable");
            this.ActionCategoryLable.Name = "ActionCategoryLable";

            //
            // OK
            //
            resources.ApplyResources(this.OK, "OK");
            this.OK.Name = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new EventHandler(this.OKButtonClick);

            //
            // Cancel
            //
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.DialogResult = DialogResult.Cancel;
            this.Cancel.Name = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;

            //
            // CertificateTextBox
            //
            resources.ApplyResources(this.CertificateTextBox, "CertificateTextBox");
            this.CertificateTextBox.BackColor = SystemColors.Window;
            this.CertificateTextBox.Name = "CertificateTextBox";
            this.CertificateTextBox.ReadOnly = true;
            this.CertificateTextBox.Tag = "FTP/cert";
            this.CertificateTextBox.KeyPress += new KeyPressEventHandler(this.TextBoxKeyPress);

            //
            // SSLTLSCertManagement
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.ReferenceButton2);
            this.Controls.Add(this.ReferenceButton1);
            this.Controls.Add(this.PrivateKeyTextBox);
            this.Controls.Add(this.CertificateTextBox);
            this.Controls.Add(this.PrivateKeyLabel);
            this.Controls.Add(this.CertificateLabel);
            this.Controls.Add(this.DeleteRadioButton);
            this.Controls.Add(this.ActionCategoryLable);
            this.Controls.Add(this.RegisterRadioButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SSLTLSCertManageDialog";
            this.ShowIcon = false;
            this.FormClosed += new FormClosedEventHandler(this.SSLTLSCertManagementFromClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
