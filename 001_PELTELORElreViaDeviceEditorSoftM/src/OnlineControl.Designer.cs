namespace _3S.ElreVia.DeviceEditorSoftMotion
{
	partial class OnlineControl
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Alle verwendeten Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing) 
		{
			if( disposing ) 
			{
				ReleaseWatches();
				if (m_appStateWatcher != null)
				{
					m_appStateWatcher.Dispose();
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		///  Erforderliche Methode für die Designerunterstützung. 
		///  Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbOnline = new System.Windows.Forms.GroupBox();
            this.pbLinearDrive = new _3S.ElreVia.DeviceEditorSoftMotion.LinearDrive();
            this.pbRotaryDrive = new _3S.ElreVia.DeviceEditorSoftMotion.RotaryDrive();
            this.tbCommunicationState = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.gbErrors = new System.Windows.Forms.GroupBox();
            this.tbFBError = new System.Windows.Forms.TextBox();
            this.tbAxisError = new System.Windows.Forms.TextBox();
            this.tbDriveInterfaceErrorStr = new System.Windows.Forms.TextBox();
            this.lbDriveInterfaceErrorStr = new System.Windows.Forms.Label();
            this.tbDriveInterfaceError = new System.Windows.Forms.TextBox();
            this.lbDriveInterfaceError = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbAxisState = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.dgvMonitor = new System.Windows.Forms.DataGridView();
            this.epAxisError = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbOnline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLinearDrive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRotaryDrive)).BeginInit();
            this.gbErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.epAxisError)).BeginInit();
            this.SuspendLayout();
            // 
            // gbOnline
            // 
            this.gbOnline.Controls.Add(this.pbLinearDrive);
            this.gbOnline.Controls.Add(this.pbRotaryDrive);
            this.gbOnline.Controls.Add(this.tbCommunicationState);
            this.gbOnline.Controls.Add(this.label10);
            this.gbOnline.Controls.Add(this.gbErrors);
            this.gbOnline.Controls.Add(this.tbAxisState);
            this.gbOnline.Controls.Add(this.label7);
            this.gbOnline.Controls.Add(this.dgvMonitor);
            resources.ApplyResources(this.gbOnline, "gbOnline");
            this.gbOnline.Name = "gbOnline";
            this.gbOnline.TabStop = false;
            // 
            // pbLinearDrive
            // 
            this.pbLinearDrive.bApplLoggedIn = false;
            this.pbLinearDrive.EndPosition = 0D;
            this.pbLinearDrive.EndPositionAfterLogin = 0D;
            resources.ApplyResources(this.pbLinearDrive, "pbLinearDrive");
            this.pbLinearDrive.Name = "pbLinearDrive";
            this.pbLinearDrive.Position = 0D;
            this.pbLinearDrive.StartPosition = 0D;
            this.pbLinearDrive.StartPositionAfterLogin = 0D;
            this.pbLinearDrive.TabStop = false;
            // 
            // pbRotaryDrive
            // 
            this.pbRotaryDrive.bApplLoggedIn = false;
            resources.ApplyResources(this.pbRotaryDrive, "pbRotaryDrive");
            this.pbRotaryDrive.Name = "pbRotaryDrive";
            this.pbRotaryDrive.Period = 0D;
            this.pbRotaryDrive.PeriodAfterLogin = 0D;
            this.pbRotaryDrive.Position = 0D;
            this.pbRotaryDrive.TabStop = false;
            // 
            // tbCommunicationState
            // 
            resources.ApplyResources(this.tbCommunicationState, "tbCommunicationState");
            this.tbCommunicationState.Name = "tbCommunicationState";
            this.tbCommunicationState.ReadOnly = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // gbErrors
            // 
            resources.ApplyResources(this.gbErrors, "gbErrors");
            this.gbErrors.Controls.Add(this.tbFBError);
            this.gbErrors.Controls.Add(this.tbAxisError);
            this.gbErrors.Controls.Add(this.tbDriveInterfaceErrorStr);
            this.gbErrors.Controls.Add(this.lbDriveInterfaceErrorStr);
            this.gbErrors.Controls.Add(this.tbDriveInterfaceError);
            this.gbErrors.Controls.Add(this.lbDriveInterfaceError);
            this.gbErrors.Controls.Add(this.label9);
            this.gbErrors.Controls.Add(this.label8);
            this.gbErrors.Name = "gbErrors";
            this.gbErrors.TabStop = false;
            // 
            // tbFBError
            // 
            resources.ApplyResources(this.tbFBError, "tbFBError");
            this.tbFBError.Name = "tbFBError";
            this.tbFBError.ReadOnly = true;
            // 
            // tbAxisError
            // 
            resources.ApplyResources(this.tbAxisError, "tbAxisError");
            this.tbAxisError.Name = "tbAxisError";
            this.tbAxisError.ReadOnly = true;
            // 
            // tbDriveInterfaceErrorStr
            // 
            resources.ApplyResources(this.tbDriveInterfaceErrorStr, "tbDriveInterfaceErrorStr");
            this.tbDriveInterfaceErrorStr.Name = "tbDriveInterfaceErrorStr";
            this.tbDriveInterfaceErrorStr.ReadOnly = true;
            // 
            // lbDriveInterfaceErrorStr
            // 
            resources.ApplyResources(this.lbDriveInterfaceErrorStr, "lbDriveInterfaceErrorStr");
            this.lbDriveInterfaceErrorStr.Name = "lbDriveInterfaceErrorStr";
            // 
            // tbDriveInterfaceError
            // 
            resources.ApplyResources(this.tbDriveInterfaceError, "tbDriveInterfaceError");
            this.tbDriveInterfaceError.Name = "tbDriveInterfaceError";
            this.tbDriveInterfaceError.ReadOnly = true;
            // 
            // lbDriveInterfaceError
            // 
            resources.ApplyResources(this.lbDriveInterfaceError, "lbDriveInterfaceError");
            this.lbDriveInterfaceError.Name = "lbDriveInterfaceError";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // tbAxisState
            // 
            resources.ApplyResources(this.tbAxisState, "tbAxisState");
            this.tbAxisState.Name = "tbAxisState";
            this.tbAxisState.ReadOnly = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // dgvMonitor
            // 
            this.dgvMonitor.AllowUserToAddRows = false;
            this.dgvMonitor.AllowUserToDeleteRows = false;
            this.dgvMonitor.AllowUserToResizeColumns = false;
            this.dgvMonitor.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvMonitor.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvMonitor.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvMonitor.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvMonitor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvMonitor.CausesValidation = false;
            this.dgvMonitor.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvMonitor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMonitor.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            resources.ApplyResources(this.dgvMonitor, "dgvMonitor");
            this.dgvMonitor.GridColor = System.Drawing.SystemColors.Window;
            this.dgvMonitor.MultiSelect = false;
            this.dgvMonitor.Name = "dgvMonitor";
            this.dgvMonitor.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMonitor.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvMonitor.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvMonitor.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvMonitor.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            this.dgvMonitor.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvMonitor.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dgvMonitor.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dgvMonitor.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvMonitor.RowTemplate.Height = 18;
            this.dgvMonitor.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMonitor.TabStop = false;
            // 
            // epAxisError
            // 
            this.epAxisError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.epAxisError.ContainerControl = this;
            // 
            // OnlineControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.gbOnline);
            this.Name = "OnlineControl";
            this.gbOnline.ResumeLayout(false);
            this.gbOnline.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLinearDrive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRotaryDrive)).EndInit();
            this.gbErrors.ResumeLayout(false);
            this.gbErrors.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.epAxisError)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		private System.Windows.Forms.GroupBox gbOnline;
		private LinearDrive pbLinearDrive;
		private RotaryDrive pbRotaryDrive;
		private System.Windows.Forms.TextBox tbCommunicationState;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.GroupBox gbErrors;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox tbFBError;
		private System.Windows.Forms.TextBox tbAxisError;
		private System.Windows.Forms.TextBox tbAxisState;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.DataGridView dgvMonitor;
		private System.Windows.Forms.ErrorProvider epAxisError;
        private System.Windows.Forms.TextBox tbDriveInterfaceErrorStr;
        private System.Windows.Forms.Label lbDriveInterfaceErrorStr;
        private System.Windows.Forms.TextBox tbDriveInterfaceError;
        private System.Windows.Forms.Label lbDriveInterfaceError;
    }
}
