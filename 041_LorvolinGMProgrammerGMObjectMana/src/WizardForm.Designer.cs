using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    partial class WizardForm
   {
        private System.Windows.Forms.ComboBox deviceComboBox;
        private System.Windows.Forms.ComboBox languageComboBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label version;
        private System.Windows.Forms.ComboBox versionCombox;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initialize all components in the Form
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label descriptionLabel;
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardForm));
            this.deviceComboBox = new System.Windows.Forms.ComboBox();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.version = new System.Windows.Forms.Label();
            this.versionCombox = new System.Windows.Forms.ComboBox();
            descriptionLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label deviceLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label languageLabel = new System.Windows.Forms.Label();
            PictureBox bigIcon = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(bigIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(descriptionLabel, "descriptionLabel");
            descriptionLabel.Name = "descriptionLabel";
            // 
            // deviceLabel
            // 
            resources.ApplyResources(deviceLabel, "deviceLabel");
            deviceLabel.Name = "deviceLabel";
            // 
            // languageLabel
            // 
            resources.ApplyResources(languageLabel, "languageLabel");
            languageLabel.Name = "languageLabel";
            // 
            // bigIcon
            // 
            resources.ApplyResources(bigIcon, "bigIcon");
            bigIcon.Name = "bigIcon";
            bigIcon.TabStop = false;
            // 
            // deviceComboBox
            // 
            this.deviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deviceComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.deviceComboBox, "deviceComboBox");
            this.deviceComboBox.Name = "deviceComboBox";
            this.deviceComboBox.Sorted = true;
            this.deviceComboBox.SelectedIndexChanged += new System.EventHandler(this.DeviceComboBox_SelectedIndexChanged);
            // 
            // languageComboBox
            // 
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.languageComboBox, "languageComboBox");
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Sorted = true;
            this.languageComboBox.SelectedIndexChanged += new System.EventHandler(this.LanguageComboBox_SelectedIndexChanged);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // version
            // 
            resources.ApplyResources(version, "version");
            version.Name = "version";
            // 
            // versionCombox
            // 
            this.versionCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.versionCombox.FormattingEnabled = true;
            resources.ApplyResources(this.versionCombox, "versionCombox");
            this.versionCombox.Name = "versionCombox";
            this.versionCombox.Sorted = true;
            // 
            // WizardForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.versionCombox);
            this.Controls.Add(version);
            this.Controls.Add(bigIcon);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(languageLabel);
            this.Controls.Add(this.languageComboBox);
            this.Controls.Add(deviceLabel);
            this.Controls.Add(this.deviceComboBox);
            this.Controls.Add(descriptionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(bigIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
