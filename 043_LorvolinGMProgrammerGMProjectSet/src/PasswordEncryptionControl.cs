/*
 * Collects and checks a new encryption password for the primary project, then turns encryption on
 * with it. Save checks three things in order. First, if the project is already encrypted, it
 * matches the stored password. Second, the new password must not be empty. Third, the confirmation
 * must be identical. Each failure returns a resource message and the control to focus.
 * OnHandleCreated hides the current-password fields when no password is stored. Clicking the
 * current-password box shows a short Caps Lock warning.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
    public class PasswordEncryptionControl : UserControl
    {
        #region Attribute/Membervariable

        private TextBox newPasswordTextBox;
        private TextBox confirmNewPasswordTextBox;
        private TextBox currentPasswordTextBox;
        private Label currentPasswordLabel;
        private Label confirmNewPasswordLabel;
        private Label newPasswordLabel;
        private Label explanationLabel2;
        private Label explanationLabel;
        private ToolTip toolTip = new ToolTip();
        private PictureBox pictureBox;

        #endregion

        #region Constructor/Destructor

        public PasswordEncryptionControl()
        {
            InitializeComponent();
        }

        [DllImport("user32.dll")]
        internal static extern int GetKeyboardState(byte[] pbKeyState);

        #endregion

        #region Properties

        private IContainer components = null;

        /// <summary>
        /// Whether Caps Lock is toggled on, read through Windows Forms, which also answers where
        /// user32's keyboard state is not there.
        /// </summary>
        internal static bool CapsLockStatus
        {
            get
            {
                return Control.IsKeyLocked(Keys.CapsLock);
            }
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Every failure path sets both out values and returns false. Only full success changes the
        /// project.
        /// </summary>
        internal bool Save(ref string stMessage, ref Control failedControl)
        {
            string currentPassword = ((IObjectManager2)SystemInstances.ObjectMgr).GetEncryptionPassword(SystemInstances.Engine.Projects.PrimaryProject.Handle);
            // With encryption already on, the check passes if either the current box or the new
            // box equals the stored password. For example, with "abc" stored, an empty current box
            // and "abc" as the new password still passes.
            if (null != currentPassword)
            {
                // Current password needed for every change of encryption status
                if (currentPasswordTextBox.Text != currentPassword && newPasswordTextBox.Text != currentPassword)
                {
                    stMessage = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.CurrentPasswordNotCorrect;
                    failedControl = currentPasswordTextBox;
                    return false;
                }
            }

            // Password must to be non-empty in order to enable encryption
            if (newPasswordTextBox.Text == string.Empty)
            {
                stMessage = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.EmptyPasswordNotAllowed;
                failedControl = newPasswordTextBox;
                return false;
            }
            // String equality is ordinal, so "Pass" and "pass" count as a mismatch.
            if (newPasswordTextBox.Text == confirmNewPasswordTextBox.Text)
            {
                ((IObjectManager2)SystemInstances.ObjectMgr).EnableEncryption(SystemInstances.Engine.Projects.PrimaryProject.Handle, newPasswordTextBox.Text);
                // Marking the project dirty makes the newly enabled encryption part of the next
                // save.
                SystemInstances.Engine.Projects.PrimaryProject.SetDirty();
                return true;
            }
            
            // Prevent typos in the new password
            stMessage = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.PasswordConfirmationMismatch;
            failedControl = confirmNewPasswordTextBox;
            return false;
        }
        #endregion

        #region Protected
        /// <summary>
        /// The stored password is read when the window handle is created, which happens once the
        /// control is first shown. The visibility of the current-password fields follows the state
        /// at that moment.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            if (null == ((IObjectManager2)SystemInstances.ObjectMgr).GetEncryptionPassword(SystemInstances.Engine.Projects.PrimaryProject.Handle))
            {
                //The current password is not available when the project is not encrypted yet.
                currentPasswordLabel.Visible = false;
                currentPasswordTextBox.Visible = false;
            }
        }
        #endregion

        #region Private

        private void CurrentPasswordTextBoxClick(object sender, EventArgs e)
        {
            // Only a mouse click triggers the check. Focusing the box by keyboard shows no
            // warning. The tooltip disappears after 1000 ms.
            if (CapsLockStatus == true) toolTip.Show(Properties.Resources.CapsLockOn, this.currentPasswordTextBox, 1000);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PasswordEncryptionControl));
            this.newPasswordTextBox = new TextBox();
            this.confirmNewPasswordTextBox = new TextBox();
            this.currentPasswordTextBox = new TextBox();
            this.currentPasswordLabel = new Label();
            this.confirmNewPasswordLabel = new Label();
            this.newPasswordLabel = new Label();
            this.explanationLabel2 = new Label();
            this.explanationLabel = new Label();
            this.pictureBox = new PictureBox();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // newPasswordTextBox
            // 
            resources.ApplyResources(this.newPasswordTextBox, "newPasswordTextBox");
            this.newPasswordTextBox.Name = "newPasswordTextBox";
            this.newPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // confirmNewPasswordTextBox
            // 
            resources.ApplyResources(this.confirmNewPasswordTextBox, "confirmNewPasswordTextBox");
            this.confirmNewPasswordTextBox.Name = "confirmNewPasswordTextBox";
            this.confirmNewPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // currentPasswordTextBox
            // 
            resources.ApplyResources(this.currentPasswordTextBox, "currentPasswordTextBox");
            this.currentPasswordTextBox.Name = "currentPasswordTextBox";
            this.currentPasswordTextBox.UseSystemPasswordChar = true;
            this.currentPasswordTextBox.Click += new EventHandler(this.CurrentPasswordTextBoxClick);
            // 
            // currentPasswordLabel
            // 
            resources.ApplyResources(this.currentPasswordLabel, "currentPasswordLabel");
            this.currentPasswordLabel.Name = "currentPasswordLabel";
            // 
            // confirmNewPasswordLabel
            // 
            resources.ApplyResources(this.confirmNewPasswordLabel, "confirmNewPasswordLabel");
            this.confirmNewPasswordLabel.Name = "confirmNewPasswordLabel";
            // 
            // newPasswordLabel
            // 
            resources.ApplyResources(this.newPasswordLabel, "newPasswordLabel");
            this.newPasswordLabel.Name = "newPasswordLabel";
            // 
            // explanationLabel2
            // 
            this.explanationLabel2.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.explanationLabel2, "explanationLabel2");
            this.explanationLabel2.Name = "explanationLabel2";
            // 
            // explanationLabel
            // 
            this.explanationLabel.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.explanationLabel, "explanationLabel");
            this.explanationLabel.Name = "explanationLabel";
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Image = Properties.Resources.Warning;
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // PasswordEncryptionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.explanationLabel);
            this.Controls.Add(this.explanationLabel2);
            this.Controls.Add(this.newPasswordLabel);
            this.Controls.Add(this.confirmNewPasswordLabel);
            this.Controls.Add(this.currentPasswordLabel);
            this.Controls.Add(this.currentPasswordTextBox);
            this.Controls.Add(this.confirmNewPasswordTextBox);
            this.Controls.Add(this.newPasswordTextBox);
            this.Name = "PasswordEncryptionControl";
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion
    }
}
