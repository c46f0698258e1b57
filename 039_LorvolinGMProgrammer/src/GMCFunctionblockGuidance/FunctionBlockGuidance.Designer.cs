namespace Lorvolin.GMProgrammer.GMCFunctionblockGuidance
{
    partial class FunctionBlockGuidance
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region メンバ変数

        private System.Windows.Forms.SplitContainer _scMain;
        private System.Windows.Forms.Panel _pnlMain;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Panel _pnlReference;
        private System.Windows.Forms.Panel _pnlFunctionBlock;
        private System.Windows.Forms.Label _lblSerach;
        private System.Windows.Forms.TextBox _txtSearch;
        private System.Windows.Forms.TabControl _tbcReference;
        private System.Windows.Forms.TabPage _tbpOverview;
        private System.Windows.Forms.TabPage _tbpDocument;
        private System.Windows.Forms.TextBox _txtOverview;
        private System.Windows.Forms.CheckBox _chkENENO;
        private System.Windows.Forms.Button _btnOperand;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private GMCommon.TreeGridColumn Operand;
        private System.Windows.Forms.PropertyGrid _pgOperand;
        internal System.Windows.Forms.TextBox _txtName;
        private System.Windows.Forms.Label _lblName;
        protected internal System.Windows.Forms.Panel _pnlSearch;
        private System.Windows.Forms.TableLayoutPanel tlpOperand;
        private GMCommon.TreeGridVewEx _tgvFunctionBlock;
        private System.Windows.Forms.ErrorProvider _EPInstanceName;
        private GMCommon.TreeGridColumn Instruction;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;

        #endregion


        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionBlockGuidance));
            this._scMain = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._pnlFunctionBlock = new System.Windows.Forms.Panel();
            this._tgvFunctionBlock = new Lorvolin.GMProgrammer.GMCommon.TreeGridVewEx();
            this.Instruction = new Lorvolin.GMProgrammer.GMCommon.TreeGridColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._pnlSearch = new System.Windows.Forms.Panel();
            this._txtSearch = new System.Windows.Forms.TextBox();
            this._lblSerach = new System.Windows.Forms.Label();
            this._pnlReference = new System.Windows.Forms.Panel();
            this._tbcReference = new System.Windows.Forms.TabControl();
            this._tbpOverview = new System.Windows.Forms.TabPage();
            this._txtOverview = new System.Windows.Forms.TextBox();
            this._tbpDocument = new System.Windows.Forms.TabPage();
            this._pnlMain = new System.Windows.Forms.Panel();
            this._btnOperand = new System.Windows.Forms.Button();
            this._chkENENO = new System.Windows.Forms.CheckBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.tlpOperand = new System.Windows.Forms.TableLayoutPanel();
            this._pgOperand = new System.Windows.Forms.PropertyGrid();
            this._lblName = new System.Windows.Forms.Label();
            this._txtName = new System.Windows.Forms.TextBox();
            this._EPInstanceName = new System.Windows.Forms.ErrorProvider(this.components);
            this.Operand = new Lorvolin.GMProgrammer.GMCommon.TreeGridColumn();
            ((System.ComponentModel.ISupportInitialize)(this._scMain)).BeginInit();
            this._scMain.Panel1.SuspendLayout();
            this._scMain.Panel2.SuspendLayout();
            this._scMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._pnlFunctionBlock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tgvFunctionBlock.TreeGridView)).BeginInit();
            this._pnlSearch.SuspendLayout();
            this._pnlReference.SuspendLayout();
            this._tbcReference.SuspendLayout();
            this._tbpOverview.SuspendLayout();
            this._pnlMain.SuspendLayout();
            this.tlpOperand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._EPInstanceName)).BeginInit();
            this.SuspendLayout();
            // 
            // _scMain
            // 
            this._scMain.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this._scMain, "_scMain");
            this._scMain.Name = "_scMain";
            // 
            // _scMain.Panel1
            // 
            this._scMain.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this._scMain.Panel1.Controls.Add(this.splitContainer1);
            this._scMain.Panel1.Controls.Add(this._pnlMain);
            // 
            // _scMain.Panel2
            // 
            this._scMain.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this._scMain.Panel2.Controls.Add(this.tlpOperand);
            resources.ApplyResources(this._scMain.Panel2, "_scMain.Panel2");
            this._scMain.Panel2Collapsed = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this._pnlFunctionBlock);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this._pnlReference);
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // _pnlFunctionBlock
            // 
            this._pnlFunctionBlock.Controls.Add(this._tgvFunctionBlock);
            this._pnlFunctionBlock.Controls.Add(this._pnlSearch);
            resources.ApplyResources(this._pnlFunctionBlock, "_pnlFunctionBlock");
            this._pnlFunctionBlock.Name = "_pnlFunctionBlock";
            // 
            // _tgvFunctionBlock
            // 
            this._tgvFunctionBlock.AllowUserToResizeColumns = true;
            this._tgvFunctionBlock.AllowUserToResizeRows = false;
            this._tgvFunctionBlock.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._tgvFunctionBlock.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
            resources.ApplyResources(this._tgvFunctionBlock, "_tgvFunctionBlock");
            this._tgvFunctionBlock.BtnCloseVisible = true;
            this._tgvFunctionBlock.BtnOpenVisible = true;
            this._tgvFunctionBlock.ColumnHeadersVisible = true;
            this._tgvFunctionBlock.HeaderVisible = true;
            this._tgvFunctionBlock.MultiSelect = true;
            this._tgvFunctionBlock.Name = "_tgvFunctionBlock";
            this._tgvFunctionBlock.RowHeadersVisible = false;
            this._tgvFunctionBlock.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // 
            // 
            this._tgvFunctionBlock.TreeGridView.AllowUserToAddRows = false;
            this._tgvFunctionBlock.TreeGridView.AllowUserToDeleteRows = false;
            this._tgvFunctionBlock.TreeGridView.AllowUserToResizeRows = false;
            this._tgvFunctionBlock.TreeGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._tgvFunctionBlock.TreeGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Instruction,
            this.Description});
            this._tgvFunctionBlock.TreeGridView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_tgvFunctionBlock.TreeGridView.Dock")));
            this._tgvFunctionBlock.TreeGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._tgvFunctionBlock.TreeGridView.ExpandableColumn = this.Instruction;
            this._tgvFunctionBlock.TreeGridView.ImageList = null;
            this._tgvFunctionBlock.TreeGridView.Location = ((System.Drawing.Point)(resources.GetObject("_tgvFunctionBlock.TreeGridView.Location")));
            this._tgvFunctionBlock.TreeGridView.Name = "_treeGridViewEx";
            this._tgvFunctionBlock.TreeGridView.RowHeadersVisible = false;
            this._tgvFunctionBlock.TreeGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._tgvFunctionBlock.TreeGridView.Size = ((System.Drawing.Size)(resources.GetObject("_tgvFunctionBlock.TreeGridView.Size")));
            this._tgvFunctionBlock.TreeGridView.TabIndex = ((int)(resources.GetObject("_tgvFunctionBlock.TreeGridView.TabIndex")));
            this._tgvFunctionBlock.TreeGridViewSelectionChanged += new System.EventHandler(this.TgvFunctionBlock_SelectionChanged);
            // 
            // Instruction
            // 
            this.Instruction.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Instruction.DefaultNodeImage = null;
            resources.ApplyResources(this.Instruction, "Instruction");
            this.Instruction.Name = "Instruction";
            this.Instruction.Width = 255;
            this.Instruction.ReadOnly = true;
            this.Instruction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Description, "Description");
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _pnlSearch
            // 
            this._pnlSearch.Controls.Add(this._txtSearch);
            this._pnlSearch.Controls.Add(this._lblSerach);
            resources.ApplyResources(this._pnlSearch, "_pnlSearch");
            this._pnlSearch.Name = "_pnlSearch";
            // 
            // _txtSearch
            // 
            resources.ApplyResources(this._txtSearch, "_txtSearch");
            this._txtSearch.Name = "_txtSearch";
            this._txtSearch.TextChanged += new System.EventHandler(this.TxtSearch_TextChanged);
            // 
            // _lblSerach
            // 
            resources.ApplyResources(this._lblSerach, "_lblSerach");
            this._lblSerach.Name = "_lblSerach";
            // 
            // _pnlReference
            // 
            this._pnlReference.Controls.Add(this._tbcReference);
            resources.ApplyResources(this._pnlReference, "_pnlReference");
            this._pnlReference.Name = "_pnlReference";
            // 
            // _tbcReference
            // 
            this._tbcReference.Controls.Add(this._tbpOverview);
            this._tbcReference.Controls.Add(this._tbpDocument);
            resources.ApplyResources(this._tbcReference, "_tbcReference");
            this._tbcReference.Name = "_tbcReference";
            this._tbcReference.SelectedIndex = 0;
            // 
            // _tbpOverview
            // 
            this._tbpOverview.Controls.Add(this._txtOverview);
            resources.ApplyResources(this._tbpOverview, "_tbpOverview");
            this._tbpOverview.Name = "_tbpOverview";
            this._tbpOverview.UseVisualStyleBackColor = true;
            // 
            // _txtOverview
            // 
            resources.ApplyResources(this._txtOverview, "_txtOverview");
            this._txtOverview.Name = "_txtOverview";
            this._txtOverview.ReadOnly = true;
            // 
            // _tbpDocument
            // 
            resources.ApplyResources(this._tbpDocument, "_tbpDocument");
            this._tbpDocument.Name = "_tbpDocument";
            this._tbpDocument.UseVisualStyleBackColor = true;
            // 
            // _pnlMain
            // 
            this._pnlMain.BackColor = System.Drawing.SystemColors.Control;
            this._pnlMain.Controls.Add(this._btnOperand);
            this._pnlMain.Controls.Add(this._chkENENO);
            this._pnlMain.Controls.Add(this._btnCancel);
            this._pnlMain.Controls.Add(this._btnOK);
            resources.ApplyResources(this._pnlMain, "_pnlMain");
            this._pnlMain.Name = "_pnlMain";
            // 
            // _btnOperand
            // 
            resources.ApplyResources(this._btnOperand, "_btnOperand");
            this._btnOperand.Name = "_btnOperand";
            this._btnOperand.UseVisualStyleBackColor = true;
            this._btnOperand.Click += new System.EventHandler(this.BtnOperand_Click);
            // 
            // _chkENENO
            // 
            resources.ApplyResources(this._chkENENO, "_chkENENO");
            this._chkENENO.Name = "_chkENENO";
            this._chkENENO.UseVisualStyleBackColor = true;
            this._chkENENO.CheckedChanged += new System.EventHandler(this.ChkENENO_CheckedChanged);
            // 
            // _btnCancel
            // 
            resources.ApplyResources(this._btnCancel, "_btnCancel");
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            resources.ApplyResources(this._btnOK, "_btnOK");
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Name = "_btnOK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // tlpOperand
            // 
            resources.ApplyResources(this.tlpOperand, "tlpOperand");
            this.tlpOperand.Controls.Add(this._pgOperand, 0, 1);
            this.tlpOperand.Controls.Add(this._lblName, 0, 0);
            this.tlpOperand.Controls.Add(this._txtName, 1, 0);
            this.tlpOperand.Name = "tlpOperand";
            this.tlpOperand.SetColumnSpan(this._pgOperand, 2);
            // 
            // _pgOperand
            // 
            resources.ApplyResources(this._pgOperand, "_pgOperand");
            this._pgOperand.LineColor = System.Drawing.SystemColors.ControlDark;
            this._pgOperand.Name = "_pgOperand";
            this._pgOperand.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this._pgOperand.ToolbarVisible = false;
            this._pgOperand.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PgOperand_PropertyValueChanged);
            this._pgOperand.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.SelectedGridItemChanged);
            this._pgOperand.Enter += new System.EventHandler(this.PropertyGrid_Enter);
            this._pgOperand.Leave += new System.EventHandler(this.PropertyGrid_Leave);
            // 
            // _lblName
            // 
            resources.ApplyResources(this._lblName, "_lblName");
            this._lblName.Name = "_lblName";
            // 
            // _txtName
            // 
            resources.ApplyResources(this._txtName, "_txtName");
            this._txtName.Name = "_txtName";
            this._txtName.TextChanged += new System.EventHandler(this.TxtName_TextChanged);
            // 
            // _EPInstanceName
            // 
            this._EPInstanceName.ContainerControl = this;
            // 
            // Operand
            // 
            this.Operand.DefaultNodeImage = null;
            resources.ApplyResources(this.Operand, "Operand");
            this.Operand.Name = "Operand";
            this.Operand.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FunctionBlockGuidance
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.Controls.Add(this._scMain);
            this.DoubleBuffered = true;
            this.Name = "FunctionBlockGuidance";
            this.Load += new System.EventHandler(this.FunctionBlockGuidance_Load);
            this._scMain.Panel1.ResumeLayout(false);
            this._scMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._scMain)).EndInit();
            this._scMain.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this._pnlFunctionBlock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._tgvFunctionBlock.TreeGridView)).EndInit();
            this._pnlSearch.ResumeLayout(false);
            this._pnlSearch.PerformLayout();
            this._pnlReference.ResumeLayout(false);
            this._tbcReference.ResumeLayout(false);
            this._tbpOverview.ResumeLayout(false);
            this._tbpOverview.PerformLayout();
            this._pnlMain.ResumeLayout(false);
            this._pnlMain.PerformLayout();
            this.tlpOperand.ResumeLayout(false);
            this.tlpOperand.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._EPInstanceName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
