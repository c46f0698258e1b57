/*
 * Wizard page with a read-only name box and a check box for adding all remote alarms; callers read
 * them through ObjectNameControl and AddAllRemoteAlarms.
 */
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.AlarmConfigurationObjects.RemoteAlarms
{
	public class RemoteAlarmsWizardPage : System.Windows.Forms.UserControl, IValidateableControl
	{
		private System.Windows.Forms.TextBox _nameTextBox;
		private System.Windows.Forms.Label _nameLabel;
		private System.Windows.Forms.CheckBox _addAllRemoteAlarmsCheckBox;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RemoteAlarmsWizardPage()
		{
			InitializeComponent();							
		}		

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The check box is set again on every load, so it starts checked whatever state it had
			// before.
			_addAllRemoteAlarmsCheckBox.Checked = true;
		}

		/// <summary>
		/// Returns the read-only name text box as a plain Control for callers outside the page.
		/// </summary>
		internal Control ObjectNameControl
		{
			get { return _nameTextBox; }
		}

		internal bool AddAllRemoteAlarms
		{
			get { return _addAllRemoteAlarmsCheckBox.Checked; }
		}

		#region IValidateableControl Members

		/// <summary>
		/// Always succeeds and leaves both ref parameters unchanged.
		/// </summary>
		public bool Validate(ref string stMessage, ref Control failedControl)
		{
			// validation is not necessary
			return true;
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteAlarmsWizardPage));
			this._nameTextBox = new System.Windows.Forms.TextBox();
			this._nameLabel = new System.Windows.Forms.Label();
			this._addAllRemoteAlarmsCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _nameTextBox
			// 
			resources.ApplyResources(this._nameTextBox, "_nameTextBox");
			this._nameTextBox.Name = "_nameTextBox";
			this._nameTextBox.ReadOnly = true;
			// 
			// _nameLabel
			// 
			resources.ApplyResources(this._nameLabel, "_nameLabel");
			this._nameLabel.Name = "_nameLabel";
			// 
			// _addAllRemoteAlarmsCheckBox
			// 
			resources.ApplyResources(this._addAllRemoteAlarmsCheckBox, "_addAllRemoteAlarmsCheckBox");
			this._addAllRemoteAlarmsCheckBox.Checked = true;
			this._addAllRemoteAlarmsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this._addAllRemoteAlarmsCheckBox.Name = "_addAllRemoteAlarmsCheckBox";
			this._addAllRemoteAlarmsCheckBox.UseVisualStyleBackColor = true;
			// 
			// RemoteAlarmsWizardPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._addAllRemoteAlarmsCheckBox);
			this.Controls.Add(this._nameTextBox);
			this.Controls.Add(this._nameLabel);
			resources.ApplyResources(this, "$this");
			this.Name = "RemoteAlarmsWizardPage";
			this.ResumeLayout(false);
			this.PerformLayout();
		}		
		#endregion
	}
}
