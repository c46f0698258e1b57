namespace Lorvolin.GMProgrammer.GMPLCShell
{
	partial class PLCShellPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PLCShellPage));
			this.commandComboBox = new _3S.ElreVia.Controls.Controls.AutoCompleteComboBox();
			this.selectStandardCommandButton = new System.Windows.Forms.Button();
			this.commandOutputTextBox = new System.Windows.Forms.RichTextBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// commandComboBox
			// 
			resources.ApplyResources(this.commandComboBox, "commandComboBox");
			this.commandComboBox.Name = "commandComboBox";
			this.commandComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnEditCommand);
			// 
			// selectStandardCommandButton
			// 
			resources.ApplyResources(this.selectStandardCommandButton, "selectStandardCommandButton");
			this.selectStandardCommandButton.Name = "selectStandardCommandButton";
			this.selectStandardCommandButton.UseVisualStyleBackColor = true;
			this.selectStandardCommandButton.Click += new System.EventHandler(this.OnCommandButtonClick);
			// 
			// commandOutputTextBox
			// 
			resources.ApplyResources(this.commandOutputTextBox, "commandOutputTextBox");
			this.commandOutputTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.commandOutputTextBox.Name = "commandOutputTextBox";
			this.commandOutputTextBox.ReadOnly = true;
			this.commandOutputTextBox.TextChanged += new System.EventHandler(this.OnCommandOutputTextBoxTextChanged);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.commandComboBox, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.selectStandardCommandButton, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// PLCShellPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.commandOutputTextBox);
			this.Name = "PLCShellPage";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private _3S.ElreVia.Controls.Controls.AutoCompleteComboBox commandComboBox;
		private System.Windows.Forms.Button selectStandardCommandButton;
		private System.Windows.Forms.RichTextBox commandOutputTextBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
	}
}
