namespace Lorvolin.GMProgrammer.GMDigitalIO.SerialCom
{
    partial class SerialComPage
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Lorvolin.GMProgrammer.GMDigitalIO.SerialCom.SerialComPage));
            this.TLPSerialComPage = new System.Windows.Forms.TableLayoutPanel();
            this.CategoryTree = new System.Windows.Forms.TreeView();
            this.LabelCategory = new System.Windows.Forms.Label();
            this.LabelValueHeader = new System.Windows.Forms.Label();
            this.LabelParameterHeader = new System.Windows.Forms.Label();
            this.LabelMessage = new System.Windows.Forms.Label();
            this.LabelParameterSettings = new System.Windows.Forms.Label();
            this.ButtonCollapse = new System.Windows.Forms.Button();
            this.ButtonExpand = new System.Windows.Forms.Button();
            this.GridParameter = new System.Windows.Forms.DataGridView();
            this.CopyButton = new System.Windows.Forms.Button();
            this.PasteButton = new System.Windows.Forms.Button();
            this.WarningPanal = new System.Windows.Forms.Panel();
            this.WarningLable = new System.Windows.Forms.Label();
            this.WarningPictureBox = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.TLPSerialComPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridParameter)).BeginInit();
            this.WarningPanal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TLPSerialComPage
            // 
            resources.ApplyResources(this.TLPSerialComPage, "TLPSerialComPage");
            this.TLPSerialComPage.Controls.Add(this.CategoryTree, 0, 1);
            this.TLPSerialComPage.Controls.Add(this.LabelCategory, 0, 0);
            this.TLPSerialComPage.Controls.Add(this.LabelValueHeader, 2, 0);
            this.TLPSerialComPage.Controls.Add(this.LabelParameterHeader, 1, 0);
            this.TLPSerialComPage.Controls.Add(this.LabelMessage, 0, 3);
            this.TLPSerialComPage.Controls.Add(this.LabelParameterSettings, 5, 0);
            this.TLPSerialComPage.Controls.Add(this.ButtonCollapse, 4, 0);
            this.TLPSerialComPage.Controls.Add(this.ButtonExpand, 3, 0);
            this.TLPSerialComPage.Controls.Add(this.GridParameter, 5, 1);
            this.TLPSerialComPage.Controls.Add(this.CopyButton, 1, 2);
            this.TLPSerialComPage.Controls.Add(this.PasteButton, 2, 2);
            this.TLPSerialComPage.Controls.Add(this.WarningPanal, 6, 0);
            this.TLPSerialComPage.Name = "TLPSerialComPage";
            // 
            // CategoryTree
            // 
            resources.ApplyResources(this.CategoryTree, "CategoryTree");
            this.TLPSerialComPage.SetColumnSpan(this.CategoryTree, 5);
            this.CategoryTree.Name = "CategoryTree";
            this.CategoryTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.CategoryTree_AfterSelect);
            this.CategoryTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.CategoryTree_NodeMouseClick);
            this.CategoryTree.Validating += new System.ComponentModel.CancelEventHandler(this.CategoryTree_Validating);
            // 
            // LabelCategory
            // 
            resources.ApplyResources(this.LabelCategory, "LabelCategory");
            this.LabelCategory.Name = "LabelCategory";
            // 
            // LabelValueHeader
            // 
            resources.ApplyResources(this.LabelValueHeader, "LabelValueHeader");
            this.LabelValueHeader.Name = "LabelValueHeader";
            // 
            // LabelParameterHeader
            // 
            resources.ApplyResources(this.LabelParameterHeader, "LabelParameterHeader");
            this.LabelParameterHeader.Name = "LabelParameterHeader";
            // 
            // LabelMessage
            // 
            resources.ApplyResources(this.LabelMessage, "LabelMessage");
            this.TLPSerialComPage.SetColumnSpan(this.LabelMessage, 7);
            this.LabelMessage.Name = "LabelMessage";
            // 
            // LabelParameterSettings
            // 
            resources.ApplyResources(this.LabelParameterSettings, "LabelParameterSettings");
            this.LabelParameterSettings.Name = "LabelParameterSettings";
            // 
            // ButtonCollapse
            // 
            resources.ApplyResources(this.ButtonCollapse, "ButtonCollapse");
            this.ButtonCollapse.Name = "ButtonCollapse";
            this.ButtonCollapse.UseVisualStyleBackColor = true;
            this.ButtonCollapse.Click += new System.EventHandler(this.ButtonCollapse_Click);
            // 
            // ButtonExpand
            // 
            resources.ApplyResources(this.ButtonExpand, "ButtonExpand");
            this.ButtonExpand.Name = "ButtonExpand";
            this.ButtonExpand.UseVisualStyleBackColor = true;
            this.ButtonExpand.Click += new System.EventHandler(this.ButtonExpand_Click);
            // 
            // GridParameter
            // 
            resources.ApplyResources(this.GridParameter, "GridParameter");
            this.GridParameter.AllowUserToAddRows = false;
            this.GridParameter.AllowUserToDeleteRows = false;
            this.GridParameter.AllowUserToResizeRows = false;
            this.GridParameter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.TLPSerialComPage.SetColumnSpan(this.GridParameter, 2);
            this.GridParameter.Name = "GridParameter";
            this.GridParameter.RowHeadersVisible = false;
            this.TLPSerialComPage.SetRowSpan(this.GridParameter, 2);
            this.GridParameter.RowTemplate.Height = 21;
            this.GridParameter.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridParameter_CellClick);
            this.GridParameter.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridParameter_CellValueChanged);
            this.GridParameter.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.GridParameter_EditingControlShowing);
            this.GridParameter.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GridParameter_CellEndEdit);
            // 
            // CopyButton
            // 
            resources.ApplyResources(this.CopyButton, "CopyButton");
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.UseVisualStyleBackColor = true;
            // 
            // PasteButton
            // 
            resources.ApplyResources(this.PasteButton, "PasteButton");
            this.TLPSerialComPage.SetColumnSpan(this.PasteButton, 3);
            this.PasteButton.Name = "PasteButton";
            this.PasteButton.UseVisualStyleBackColor = true;
            // 
            // WarningPanal
            // 
            resources.ApplyResources(this.WarningPanal, "WarningPanal");
            this.WarningPanal.Controls.Add(this.WarningLable);
            this.WarningPanal.Controls.Add(this.WarningPictureBox);
            this.WarningPanal.Name = "WarningPanal";
            // 
            // WarningLable
            // 
            resources.ApplyResources(this.WarningLable, "WarningLable");
            this.WarningLable.Name = "WarningLable";
            // 
            // WarningPictureBox
            // 
            resources.ApplyResources(this.WarningPictureBox, "WarningPictureBox");
            this.WarningPictureBox.Name = "WarningPictureBox";
            this.WarningPictureBox.TabStop = false;
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuCopy,
            this.MenuPaste});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // MenuCopy
            // 
            resources.ApplyResources(this.MenuCopy, "MenuCopy");
            this.MenuCopy.Name = "MenuCopy";
            // 
            // MenuPaste
            // 
            resources.ApplyResources(this.MenuPaste, "MenuPaste");
            this.MenuPaste.Name = "MenuPaste";
            // 
            // SerialComPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TLPSerialComPage);
            this.Name = "SerialComPage";
            this.Load += new System.EventHandler(this.SerialComPage_Load);
            this.TLPSerialComPage.ResumeLayout(false);
            this.TLPSerialComPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridParameter)).EndInit();
            this.WarningPanal.ResumeLayout(false);
            this.WarningPanal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel TLPSerialComPage;
        private System.Windows.Forms.TreeView CategoryTree;
        private System.Windows.Forms.Label LabelCategory;
        private System.Windows.Forms.Label LabelValueHeader;
        private System.Windows.Forms.Label LabelParameterHeader;
        private System.Windows.Forms.Label LabelMessage;
        private System.Windows.Forms.Label LabelParameterSettings;
        private System.Windows.Forms.Button ButtonCollapse;
        private System.Windows.Forms.Button ButtonExpand;
        private System.Windows.Forms.DataGridView GridParameter;
        private System.Windows.Forms.Button CopyButton;
        private System.Windows.Forms.Button PasteButton;
        private System.Windows.Forms.Panel WarningPanal;
        private System.Windows.Forms.Label WarningLable;
        private System.Windows.Forms.PictureBox WarningPictureBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MenuCopy;
        private System.Windows.Forms.ToolStripMenuItem MenuPaste;
        private System.Windows.Forms.DataGridViewComboBoxEditingControl dataGridViewComboBox = null;
    }
}
