namespace Lorvolin.GMProgrammer.GMObjectManagement.ProjectFileConversion
{
    partial class GMProjectConvertInfoForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMProjectConvertInfoForm));
            this.CovertInfoTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.CautionaryNotesDataGridView = new System.Windows.Forms.DataGridView();
            this.ContentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EventGroupBox = new System.Windows.Forms.GroupBox();
            this.EventTextBox = new System.Windows.Forms.TextBox();
            this.TreatmentGroupBox = new System.Windows.Forms.GroupBox();
            this.TreatmentTextBox = new System.Windows.Forms.TextBox();
            this.TipsLabel = new System.Windows.Forms.Label();
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CovertInfoTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CautionaryNotesDataGridView)).BeginInit();
            this.EventGroupBox.SuspendLayout();
            this.TreatmentGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CovertInfoTableLayoutPanel
            // 
            resources.ApplyResources(this.CovertInfoTableLayoutPanel, "CovertInfoTableLayoutPanel");
            this.CovertInfoTableLayoutPanel.Controls.Add(this.CautionaryNotesDataGridView, 0, 1);
            this.CovertInfoTableLayoutPanel.Controls.Add(this.EventGroupBox, 0, 2);
            this.CovertInfoTableLayoutPanel.Controls.Add(this.TreatmentGroupBox, 0, 3);
            this.CovertInfoTableLayoutPanel.Controls.Add(this.TipsLabel, 0, 0);
            this.CovertInfoTableLayoutPanel.Name = "CovertInfoTableLayoutPanel";
            // 
            // CautionaryNotesDataGridView
            // 
            this.CautionaryNotesDataGridView.AllowUserToAddRows = false;
            this.CautionaryNotesDataGridView.AllowUserToDeleteRows = false;
            this.CautionaryNotesDataGridView.AllowUserToResizeColumns = false;
            this.CautionaryNotesDataGridView.AllowUserToResizeRows = false;
            this.CautionaryNotesDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.CautionaryNotesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CautionaryNotesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ContentColumn});
            resources.ApplyResources(this.CautionaryNotesDataGridView, "CautionaryNotesDataGridView");
            this.CautionaryNotesDataGridView.MultiSelect = false;
            this.CautionaryNotesDataGridView.Name = "CautionaryNotesDataGridView";
            this.CautionaryNotesDataGridView.ReadOnly = true;
            this.CautionaryNotesDataGridView.RowHeadersVisible = false;
            this.CautionaryNotesDataGridView.RowTemplate.Height = 23;
            this.CautionaryNotesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.CautionaryNotesDataGridView.SelectionChanged += new System.EventHandler(this.CautionaryNotesDataGridView_SelectionChanged);
            // 
            // ContentColumn
            // 
            this.ContentColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ContentColumn, "ContentColumn");
            this.ContentColumn.Name = "ContentColumn";
            this.ContentColumn.ReadOnly = true;
            this.ContentColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // EventGroupBox
            // 
            this.EventGroupBox.Controls.Add(this.EventTextBox);
            resources.ApplyResources(this.EventGroupBox, "EventGroupBox");
            this.EventGroupBox.Name = "EventGroupBox";
            this.EventGroupBox.TabStop = false;
            // 
            // EventTextBox
            // 
            resources.ApplyResources(this.EventTextBox, "EventTextBox");
            this.EventTextBox.BackColor = System.Drawing.SystemColors.HighlightText;
            this.EventTextBox.Name = "EventTextBox";
            this.EventTextBox.ReadOnly = true;
            this.EventTextBox.TabStop = false;
            // 
            // TreatmentGroupBox
            // 
            this.TreatmentGroupBox.Controls.Add(this.TreatmentTextBox);
            resources.ApplyResources(this.TreatmentGroupBox, "TreatmentGroupBox");
            this.TreatmentGroupBox.Name = "TreatmentGroupBox";
            this.TreatmentGroupBox.TabStop = false;
            // 
            // TreatmentTextBox
            // 
            resources.ApplyResources(this.TreatmentTextBox, "TreatmentTextBox");
            this.TreatmentTextBox.BackColor = System.Drawing.SystemColors.HighlightText;
            this.TreatmentTextBox.Name = "TreatmentTextBox";
            this.TreatmentTextBox.ReadOnly = true;
            this.TreatmentTextBox.TabStop = false;
            // 
            // TipsLabel
            // 
            resources.ApplyResources(this.TipsLabel, "TipsLabel");
            this.TipsLabel.BackColor = System.Drawing.SystemColors.Control;
            this.TipsLabel.Name = "TipsLabel";
            // 
            // OKbutton
            // 
            resources.ApplyResources(this.OKbutton, "OKbutton");
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.UseVisualStyleBackColor = true;
            // 
            // Cancelbutton
            // 
            resources.ApplyResources(this.Cancelbutton, "Cancelbutton");
            this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.FillWeight = 50F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // GMProjectConvertInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancelbutton;
            this.Controls.Add(this.Cancelbutton);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.CovertInfoTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMProjectConvertInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ProjectConvertInfoFormLoad);
            this.CovertInfoTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CautionaryNotesDataGridView)).EndInit();
            this.EventGroupBox.ResumeLayout(false);
            this.EventGroupBox.PerformLayout();
            this.TreatmentGroupBox.ResumeLayout(false);
            this.TreatmentGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel CovertInfoTableLayoutPanel;
        private System.Windows.Forms.Label TipsLabel;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.Button Cancelbutton;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridView CautionaryNotesDataGridView;
        private System.Windows.Forms.GroupBox EventGroupBox;
        private System.Windows.Forms.GroupBox TreatmentGroupBox;
        private System.Windows.Forms.TextBox EventTextBox;
        private System.Windows.Forms.TextBox TreatmentTextBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn ContentColumn;
    }
}
