namespace Lorvolin.GMProgrammer.GMSystemData
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class SystemDataHisView
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.Button historyClearButton;
        private System.Windows.Forms.CheckBox UTCCheckBox;
        private System.Windows.Forms.Button ExportButton;
        private System.Windows.Forms.DataGridView SystemDataGridView;
        private System.Windows.Forms.TextBox Explain;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeStamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn Event;
        private System.ComponentModel.IContainer components = null;

        public SystemDataHisView()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemDataHisView));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.UTCCheckBox = new System.Windows.Forms.CheckBox();
            this.ExportButton = new System.Windows.Forms.Button();
            this.historyClearButton = new System.Windows.Forms.Button();
            this.updateButton = new System.Windows.Forms.Button();
            this.SystemDataGridView = new System.Windows.Forms.DataGridView();
            this.TimeStamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Event = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Explain = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SystemDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.SystemDataGridView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.Explain, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.UTCCheckBox);
            this.panel1.Controls.Add(this.ExportButton);
            this.panel1.Controls.Add(this.historyClearButton);
            this.panel1.Controls.Add(this.updateButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // UTCCheckBox
            // 
            resources.ApplyResources(this.UTCCheckBox, "UTCCheckBox");
            this.UTCCheckBox.Name = "UTCCheckBox";
            this.UTCCheckBox.UseVisualStyleBackColor = true;
            this.UTCCheckBox.CheckedChanged += new System.EventHandler(this.UTCCheckBoxCheckedChanged);
            // 
            // ExportButton
            // 
            resources.ApplyResources(this.ExportButton, "ExportButton");
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.UseVisualStyleBackColor = true;
            this.ExportButton.Click += new System.EventHandler(this.ExportButtonClick);
            // 
            // historyClearButton
            // 
            resources.ApplyResources(this.historyClearButton, "historyClearButton");
            this.historyClearButton.Name = "historyClearButton";
            this.historyClearButton.UseVisualStyleBackColor = true;
            this.historyClearButton.Click += new System.EventHandler(this.HistoryClearButtonClick);
            // 
            // updateButton
            // 
            resources.ApplyResources(this.updateButton, "updateButton");
            this.updateButton.Name = "updateButton";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.UpdateButtonClick);
            // 
            // SystemDataGridView
            // 
            this.SystemDataGridView.AllowUserToAddRows = false;
            this.SystemDataGridView.AllowUserToResizeRows = false;
            this.SystemDataGridView.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.SystemDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SystemDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TimeStamp,
            this.Event});
            resources.ApplyResources(this.SystemDataGridView, "SystemDataGridView");
            this.SystemDataGridView.MultiSelect = false;
            this.SystemDataGridView.Name = "SystemDataGridView";
            this.SystemDataGridView.ReadOnly = true;
            this.SystemDataGridView.RowHeadersVisible = false;
            this.SystemDataGridView.RowTemplate.Height = 23;
            this.SystemDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SystemDataGridView.SelectionChanged += new System.EventHandler(this.EventDataGridViewSelectionChanged);
            this.SystemDataGridView.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.TimeSortCompare);
            // 
            // TimeStamp
            // 
            resources.ApplyResources(this.TimeStamp, "TimeStamp");
            this.TimeStamp.Name = "TimeStamp";
            this.TimeStamp.ReadOnly = true;
            // 
            // Event
            // 
            this.Event.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Event, "Event");
            this.Event.Name = "Event";
            this.Event.ReadOnly = true;
            // 
            // Explain
            // 
            this.Explain.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.Explain, "Explain");
            this.Explain.Name = "Explain";
            this.Explain.ReadOnly = true;
            // 
            // SystemDataHisView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemDataHisView";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SystemDataHisView_FormClosed);
            this.Load += new System.EventHandler(this.SystemDataHisView_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SystemDataGridView)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
    }
}
