namespace Lorvolin.GMProgrammer.GMTaskEditor
{
    partial class GMTaskEditor
    {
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMTaskEditor));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.dgvPous = new System.Windows.Forms.DataGridView();
            this.POU = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Comment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolAddCall = new System.Windows.Forms.ToolStripButton();
            this.toolRemoveCall = new System.Windows.Forms.ToolStripButton();
            this.toolChangeCall = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolOpenPOU = new System.Windows.Forms.ToolStripButton();
            this.lblPriority = new System.Windows.Forms.Label();
            this.cmbType = new _3S.ElreVia.Controls.Controls.IconComboBox();
            this.nudPriority = new System.Windows.Forms.NumericUpDown();
            this.nudCyclic = new System.Windows.Forms.NumericUpDown();
            this.cmbCyclicUnit = new System.Windows.Forms.ComboBox();
            this.grpType = new System.Windows.Forms.GroupBox();
            this.lblExternal = new System.Windows.Forms.Label();
            this.pnlCyclic = new System.Windows.Forms.Panel();
            this.cmbCyclic = new System.Windows.Forms.ComboBox();
            this.lblInterval = new System.Windows.Forms.Label();
            this.pnlEvent = new System.Windows.Forms.Panel();
            this.txtEvent = new System.Windows.Forms.TextBox();
            this.btnEvent = new System.Windows.Forms.Button();
            this.lblEvent = new System.Windows.Forms.Label();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.btnStatus = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.grpWatchdog = new System.Windows.Forms.GroupBox();
            this.nudWatchdogSensitivity = new System.Windows.Forms.NumericUpDown();
            this.nudWatchdogTime = new System.Windows.Forms.NumericUpDown();
            this.cmbWatchdogUnit = new System.Windows.Forms.ComboBox();
            this.lblSensitivity = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.chkWatchdog = new System.Windows.Forms.CheckBox();
            this.lblTaskType = new System.Windows.Forms.Label();
            this.txtTaskType = new System.Windows.Forms.TextBox();
            this.grpPOUs = new System.Windows.Forms.GroupBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPous)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCyclic)).BeginInit();
            this.grpType.SuspendLayout();
            this.pnlCyclic.SuspendLayout();
            this.pnlEvent.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.grpWatchdog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWatchdogSensitivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWatchdogTime)).BeginInit();
            this.grpPOUs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.dgvPous);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // dgvPous
            // 
            this.dgvPous.AllowDrop = true;
            this.dgvPous.AllowUserToAddRows = false;
            this.dgvPous.AllowUserToResizeRows = false;
            this.dgvPous.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPous.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPous.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.POU,
            this.Comment});
            resources.ApplyResources(this.dgvPous, "dgvPous");
            this.dgvPous.Name = "dgvPous";
            this.dgvPous.RowHeadersVisible = false;
            this.dgvPous.RowTemplate.Height = 21;
            this.dgvPous.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPous.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvPous_CellValueChanged);
            this.dgvPous.SelectionChanged += new System.EventHandler(this.DgvPous_SelectionChanged);
            this.dgvPous.DragDrop += new System.Windows.Forms.DragEventHandler(this.DgvPous_DragDrop);
            this.dgvPous.DragEnter += new System.Windows.Forms.DragEventHandler(this.DgvPous_DragEnter);
            // 
            // POU
            // 
            resources.ApplyResources(this.POU, "POU");
            this.POU.Name = "POU";
            this.POU.ReadOnly = true;
            this.POU.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Comment
            // 
            resources.ApplyResources(this.Comment, "Comment");
            this.Comment.Name = "Comment";
            this.Comment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolAddCall,
            this.toolRemoveCall,
            this.toolChangeCall,
            this.toolStripSeparator1,
            this.toolMoveUp,
            this.toolMoveDown,
            this.toolStripSeparator2,
            this.toolOpenPOU});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            // 
            // toolAddCall
            // 
            this.toolAddCall.Image = global::Lorvolin.GMProgrammer.GMTaskEditor.Properties.Resources.addPOUCallButton;
            resources.ApplyResources(this.toolAddCall, "toolAddCall");
            this.toolAddCall.Name = "toolAddCall";
            this.toolAddCall.Click += new System.EventHandler(this.ToolAddCall_Click);
            // 
            // toolRemoveCall
            // 
            this.toolRemoveCall.Image = global::Lorvolin.GMProgrammer.GMTaskEditor.Properties.Resources.removePOUCallButton;
            resources.ApplyResources(this.toolRemoveCall, "toolRemoveCall");
            this.toolRemoveCall.Name = "toolRemoveCall";
            this.toolRemoveCall.Click += new System.EventHandler(this.ToolRemoveCall_Click);
            // 
            // toolChangeCall
            // 
            this.toolChangeCall.Image = global::Lorvolin.GMProgrammer.GMTaskEditor.Properties.Resources.changePOUCallButton;
            resources.ApplyResources(this.toolChangeCall, "toolChangeCall");
            this.toolChangeCall.Name = "toolChangeCall";
            this.toolChangeCall.Click += new System.EventHandler(this.ToolChangeCall_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolMoveUp
            // 
            this.toolMoveUp.Image = global::Lorvolin.GMProgrammer.GMTaskEditor.Properties.Resources.moveUpPOUCallButton;
            resources.ApplyResources(this.toolMoveUp, "toolMoveUp");
            this.toolMoveUp.Name = "toolMoveUp";
            this.toolMoveUp.Click += new System.EventHandler(this.ToolMoveUp_Click);
            // 
            // toolMoveDown
            // 
            this.toolMoveDown.Image = global::Lorvolin.GMProgrammer.GMTaskEditor.Properties.Resources.moveDownPOUCallButton;
            resources.ApplyResources(this.toolMoveDown, "toolMoveDown");
            this.toolMoveDown.Name = "toolMoveDown";
            this.toolMoveDown.Click += new System.EventHandler(this.ToolMoveDown_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolOpenPOU
            // 
            this.toolOpenPOU.Image = global::Lorvolin.GMProgrammer.GMTaskEditor.Properties.Resources.openPOUButton;
            resources.ApplyResources(this.toolOpenPOU, "toolOpenPOU");
            this.toolOpenPOU.Name = "toolOpenPOU";
            this.toolOpenPOU.Click += new System.EventHandler(this.ToolOpenPOU_Click);
            // 
            // lblPriority
            // 
            resources.ApplyResources(this.lblPriority, "lblPriority");
            this.lblPriority.Name = "lblPriority";
            // 
            // cmbType
            // 
            this.cmbType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbType, "cmbType");
            this.cmbType.Name = "cmbType";
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.CmbType_SelectedIndexChanged);
            // 
            // nudPriority
            // 
            resources.ApplyResources(this.nudPriority, "nudPriority");
            this.nudPriority.Name = "nudPriority";
            this.nudPriority.LostFocus += new System.EventHandler(this.NudPriority_TextChanged);
            // 
            // nudCyclic
            // 
            resources.ApplyResources(this.nudCyclic, "nudCyclic");
            this.nudCyclic.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudCyclic.Name = "nudCyclic";
            this.nudCyclic.TextChanged += new System.EventHandler(this.NudCyclic_TextChanged);
            this.Leave += new System.EventHandler(this.EditorLeave);
            // 
            // cmbCyclicUnit
            // 
            resources.ApplyResources(this.cmbCyclicUnit, "cmbCyclicUnit");
            this.cmbCyclicUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCyclicUnit.FormattingEnabled = true;
            this.cmbCyclicUnit.Items.AddRange(new object[] {
            resources.GetString("cmbCyclicUnit.Items"),
            resources.GetString("cmbCyclicUnit.Items1")});
            this.cmbCyclicUnit.Name = "cmbCyclicUnit";
            this.cmbCyclicUnit.SelectedIndexChanged += new System.EventHandler(this.CmbUnit_SelectedIndexChanged);
            // 
            // grpType
            // 
            resources.ApplyResources(this.grpType, "grpType");
            this.grpType.Controls.Add(this.lblExternal);
            this.grpType.Controls.Add(this.cmbType);
            this.grpType.Controls.Add(this.pnlCyclic);
            this.grpType.Controls.Add(this.pnlEvent);
            this.grpType.Controls.Add(this.pnlStatus);
            this.grpType.Name = "grpType";
            this.grpType.TabStop = false;
            // 
            // lblExternal
            // 
            resources.ApplyResources(this.lblExternal, "lblExternal");
            this.lblExternal.Name = "lblExternal";
            // 
            // pnlCyclic
            // 
            resources.ApplyResources(this.pnlCyclic, "pnlCyclic");
            this.pnlCyclic.Controls.Add(this.cmbCyclic);
            this.pnlCyclic.Controls.Add(this.lblInterval);
            this.pnlCyclic.Controls.Add(this.nudCyclic);
            this.pnlCyclic.Controls.Add(this.cmbCyclicUnit);
            this.pnlCyclic.Name = "pnlCyclic";
            // 
            // cmbCyclic
            // 
            this.cmbCyclic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCyclic.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCyclic, "cmbCyclic");
            this.cmbCyclic.Name = "cmbCyclic";
            this.cmbCyclic.SelectedIndexChanged += new System.EventHandler(this.CmbCyclic_SelectedIndexChanged);
            // 
            // lblInterval
            // 
            resources.ApplyResources(this.lblInterval, "lblInterval");
            this.lblInterval.Name = "lblInterval";
            // 
            // pnlEvent
            // 
            resources.ApplyResources(this.pnlEvent, "pnlEvent");
            this.pnlEvent.Controls.Add(this.txtEvent);
            this.pnlEvent.Controls.Add(this.btnEvent);
            this.pnlEvent.Controls.Add(this.lblEvent);
            this.pnlEvent.Name = "pnlEvent";
            // 
            // txtEvent
            // 
            resources.ApplyResources(this.txtEvent, "txtEvent");
            this.txtEvent.Name = "txtEvent";
            this.txtEvent.TextChanged += new System.EventHandler(this.TxtEvent_TextChanged);
            this.txtEvent.LostFocus += new System.EventHandler(this.TxtEvent_TextChanged);
            // 
            // btnEvent
            // 
            resources.ApplyResources(this.btnEvent, "btnEvent");
            this.btnEvent.Name = "btnEvent";
            this.btnEvent.UseVisualStyleBackColor = true;
            this.btnEvent.Click += new System.EventHandler(this.BtnEvent_Click);
            // 
            // lblEvent
            // 
            resources.ApplyResources(this.lblEvent, "lblEvent");
            this.lblEvent.Name = "lblEvent";
            // 
            // pnlStatus
            // 
            resources.ApplyResources(this.pnlStatus, "pnlStatus");
            this.pnlStatus.Controls.Add(this.txtStatus);
            this.pnlStatus.Controls.Add(this.btnStatus);
            this.pnlStatus.Controls.Add(this.lblStatus);
            this.pnlStatus.Name = "pnlStatus";
            // 
            // txtStatus
            // 
            resources.ApplyResources(this.txtStatus, "txtStatus");
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.TextChanged += new System.EventHandler(this.TxtStatus_TextChanged);
            this.txtStatus.LostFocus += new System.EventHandler(this.TxtStatus_TextChanged);
            // 
            // btnStatus
            // 
            resources.ApplyResources(this.btnStatus, "btnStatus");
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.UseVisualStyleBackColor = true;
            this.btnStatus.Click += new System.EventHandler(this.BtnStatus_Click);
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // grpWatchdog
            // 
            resources.ApplyResources(this.grpWatchdog, "grpWatchdog");
            this.grpWatchdog.Controls.Add(this.nudWatchdogSensitivity);
            this.grpWatchdog.Controls.Add(this.nudWatchdogTime);
            this.grpWatchdog.Controls.Add(this.cmbWatchdogUnit);
            this.grpWatchdog.Controls.Add(this.lblSensitivity);
            this.grpWatchdog.Controls.Add(this.lblTime);
            this.grpWatchdog.Controls.Add(this.chkWatchdog);
            this.grpWatchdog.Name = "grpWatchdog";
            this.grpWatchdog.TabStop = false;
            // 
            // nudWatchdogSensitivity
            // 
            resources.ApplyResources(this.nudWatchdogSensitivity, "nudWatchdogSensitivity");
            this.nudWatchdogSensitivity.Name = "nudWatchdogSensitivity";
            this.nudWatchdogSensitivity.LostFocus += new System.EventHandler(this.NudWatchdogSensitivity_TextChanged);
            // 
            // nudWatchdogTime
            // 
            resources.ApplyResources(this.nudWatchdogTime, "nudWatchdogTime");
            this.nudWatchdogTime.Name = "nudWatchdogTime";
            this.nudWatchdogTime.LostFocus += new System.EventHandler(this.NudWatchdogTime_TextChanged);
            // 
            // cmbWatchdogUnit
            // 
            resources.ApplyResources(this.cmbWatchdogUnit, "cmbWatchdogUnit");
            this.cmbWatchdogUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWatchdogUnit.FormattingEnabled = true;
            this.cmbWatchdogUnit.Name = "cmbWatchdogUnit";
            this.cmbWatchdogUnit.SelectedIndexChanged += new System.EventHandler(this.CmbWatchdogUnit_SelectedIndexChanged);
            // 
            // lblSensitivity
            // 
            resources.ApplyResources(this.lblSensitivity, "lblSensitivity");
            this.lblSensitivity.Name = "lblSensitivity";
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.Name = "lblTime";
            // 
            // chkWatchdog
            // 
            resources.ApplyResources(this.chkWatchdog, "chkWatchdog");
            this.chkWatchdog.Name = "chkWatchdog";
            this.chkWatchdog.UseVisualStyleBackColor = true;
            this.chkWatchdog.CheckedChanged += new System.EventHandler(this.ChkWatchdog_CheckedChanged);
            // 
            // lblTaskType
            // 
            resources.ApplyResources(this.lblTaskType, "lblTaskType");
            this.lblTaskType.Name = "lblTaskType";
            // 
            // txtTaskType
            // 
            resources.ApplyResources(this.txtTaskType, "txtTaskType");
            this.txtTaskType.Name = "txtTaskType";
            // 
            // grpPOUs
            // 
            resources.ApplyResources(this.grpPOUs, "grpPOUs");
            this.grpPOUs.Controls.Add(this.toolStripContainer1);
            this.grpPOUs.Name = "grpPOUs";
            this.grpPOUs.TabStop = false;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // GMTaskEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpPOUs);
            this.Controls.Add(this.txtTaskType);
            this.Controls.Add(this.lblTaskType);
            this.Controls.Add(this.grpWatchdog);
            this.Controls.Add(this.grpType);
            this.Controls.Add(this.nudPriority);
            this.Controls.Add(this.lblPriority);
            this.Name = "GMTaskEditor";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPous)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCyclic)).EndInit();
            this.grpType.ResumeLayout(false);
            this.grpType.PerformLayout();
            this.pnlCyclic.ResumeLayout(false);
            this.pnlCyclic.PerformLayout();
            this.pnlEvent.ResumeLayout(false);
            this.pnlEvent.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.grpWatchdog.ResumeLayout(false);
            this.grpWatchdog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWatchdogSensitivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWatchdogTime)).EndInit();
            this.grpPOUs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label lblPriority;
        internal _3S.ElreVia.Controls.Controls.IconComboBox cmbType;
        private System.Windows.Forms.NumericUpDown nudPriority;
        private System.Windows.Forms.NumericUpDown nudCyclic;
        private System.Windows.Forms.ComboBox cmbCyclicUnit;
        internal System.Windows.Forms.GroupBox grpType;
        internal System.Windows.Forms.GroupBox grpWatchdog;
        private System.Windows.Forms.ComboBox cmbWatchdogUnit;
        internal System.Windows.Forms.Label lblSensitivity;
        internal System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.CheckBox chkWatchdog;
        private System.Windows.Forms.DataGridView dgvPous;
        internal System.Windows.Forms.Label lblTaskType;
        internal System.Windows.Forms.TextBox txtTaskType;
        internal System.Windows.Forms.GroupBox grpPOUs;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolAddCall;
        private System.Windows.Forms.ToolStripButton toolRemoveCall;
        private System.Windows.Forms.ToolStripButton toolChangeCall;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolMoveUp;
        private System.Windows.Forms.ToolStripButton toolMoveDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolOpenPOU;
        private System.Windows.Forms.Panel pnlEvent;
        private System.Windows.Forms.TextBox txtEvent;
        private System.Windows.Forms.Button btnEvent;
        internal System.Windows.Forms.Label lblEvent;
        private System.Windows.Forms.Panel pnlStatus;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Button btnStatus;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Panel pnlCyclic;
        internal System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.NumericUpDown nudWatchdogSensitivity;
        private System.Windows.Forms.NumericUpDown nudWatchdogTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn POU;
        private System.Windows.Forms.DataGridViewTextBoxColumn Comment;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        internal System.Windows.Forms.Label lblExternal;
        private System.Windows.Forms.ComboBox cmbCyclic;
    }
}
