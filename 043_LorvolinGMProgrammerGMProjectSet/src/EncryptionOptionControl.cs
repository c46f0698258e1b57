/*
 * Lets the user switch encryption of the primary project on or off from a settings page. OnLoad
 * reads the stored encryption password and sets the checkbox, with bLoading held so the checkbox
 * event does not rebuild the page too early. UpdateControlStates then places one child in the
 * panel: the shared PasswordEncryptionControl when checked, otherwise an information label. Save
 * follows the same checkbox. When checked, it hands validation and enabling to the password
 * control. When unchecked, it disables encryption and marks the project dirty.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
    internal class EncryptionOptionControl : UserControl
    {
        #region Attribute/Membervariable

        /// <summary>
        /// Created once and reused. Clearing the panel only removes it, so whatever was typed into
        /// it is still there when the checkbox is ticked again.
        /// </summary>
        private PasswordEncryptionControl passwordControl = new PasswordEncryptionControl();
        /// <summary>
        /// True only while OnLoad sets the checkbox from project state. It makes
        /// UpdateControlStates return at once for that programmatic change.
        /// </summary>
        private bool bLoading;
        private System.Windows.Forms.CheckBox passwordCheckBox1;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Label tbInfo;
        private System.Windows.Forms.RadioButton passwordButton;

        #endregion

        #region Constructor / Destructor 

        public EncryptionOptionControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        #region Public
        /// <summary>
        /// Returns true with no project open. stMessage and failedControl are filled only by the
        /// password control when its validation fails.
        /// </summary>
        public bool Save(ref string stMessage, ref Control failedControl)
        {
            // Without an open project there is no encryption to change.
            if (SystemInstances.Engine.Projects.PrimaryProject == null)
            {
                return true;
            }
            if (passwordCheckBox1.Checked)
            {
                // Tag Set Password
                return this.passwordControl.Save(ref stMessage, ref failedControl);
            }

            int projecthandle = _3S.ElreVia.Core.SystemInstances.Engine.Projects.PrimaryProject.Handle;
            // Tag Erase Password 
            ((IObjectManager2)SystemInstances.ObjectMgr).DisableEncryption(projecthandle);
            // The project is looked up again by the same handle so that SetDirty marks it as
            // changed and the disabled encryption gets saved.
            IProject project = SystemInstances.Engine.Projects.GetProjectByHandle(projecthandle);
            project.SetDirty();

            return true;
        }

        #endregion

        #region Protected
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without an open project there is no encryption to show: the page stays disabled.
            if (SystemInstances.Engine.Projects.PrimaryProject == null)
            {
                Enabled = false;
                return;
            }
            bLoading = true;
            int projecthandle = _3S.ElreVia.Core.SystemInstances.Engine.Projects.PrimaryProject.Handle;
            
            string currentPassword = ((IObjectManager2)SystemInstances.ObjectMgr).GetEncryptionPassword(projecthandle);
            bool bPwCheked;
            // A null password means the project is not encrypted. Any non-null value, even an
            // empty one, ticks the checkbox.
            bPwCheked = (currentPassword != null);

            // Tag Change Password Setting 

            passwordCheckBox1.Checked = bPwCheked;
            // The flag must be cleared before the call below, or UpdateControlStates would return
            // early and the panel would not match the checkbox.
            bLoading = false;
            UpdateControlStates();
        }
        #endregion

        #region Private

        private void UpdateControlStates()
        {
            if (bLoading)        return;

            // Removes whichever child was shown before, so the panel never holds both the password
            // form and the label.
            panel.Controls.Clear();

            //Tag Enable click password
            if (passwordCheckBox1.Checked) {
                panel.Controls.Add(this.passwordControl);
                return;
            }
            
            passwordButton.Enabled  = false;
            tbInfo.Text             = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.Info_NoSecurity;
            panel.Controls.Add(this.tbInfo);
            return;
        }

        /// <summary>
        /// Occurs when the user control changed to check password checkbox.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event data</param>
        private void PasswordcheckBox1CheckedChanged(object sender, EventArgs e)
        {
            // This also fires when OnLoad sets Checked; bLoading stops that call from doing
            // anything.
            UpdateControlStates();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EncryptionOptionControl));
            this.passwordCheckBox1 = new System.Windows.Forms.CheckBox();
            this.panel = new System.Windows.Forms.Panel();
            this.tbInfo = new System.Windows.Forms.Label();
            this.passwordButton = new System.Windows.Forms.RadioButton();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // passwordCheckBox1
            // 
            resources.ApplyResources(this.passwordCheckBox1, "passwordCheckBox1");
            this.passwordCheckBox1.Name = "passwordCheckBox1";
            this.passwordCheckBox1.UseVisualStyleBackColor = true;
            this.passwordCheckBox1.CheckedChanged += new System.EventHandler(this.PasswordcheckBox1CheckedChanged);
            // 
            // panel
            // 
            this.panel.Controls.Add(this.tbInfo);
            resources.ApplyResources(this.panel, "panel");
            this.panel.Name = "panel";
            // 
            // tbInfo
            // 
            this.tbInfo.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.tbInfo, "tbInfo");
            this.tbInfo.ForeColor = System.Drawing.Color.Blue;
            this.tbInfo.Name = "tbInfo";
            // 
            // passwordButton
            // 
            resources.ApplyResources(this.passwordButton, "passwordButton");
            this.passwordButton.Checked = true;
            this.passwordButton.Name = "passwordButton";
            this.passwordButton.TabStop = true;
            this.passwordButton.UseVisualStyleBackColor = true;
            // 
            // EncryptionOptionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.passwordButton);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.passwordCheckBox1);
            this.Name = "EncryptionOptionControl";
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
