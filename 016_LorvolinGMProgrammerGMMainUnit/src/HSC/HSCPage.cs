using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMMainUnit.HSC
{
    /// <summary>
    /// HSCの設定ページ
    /// </summary>
    internal class HSCPage : UserControl, IEditorPage, IPrintableEx
    {
        #region コンストラクタ

        /// <summary>
        /// コントロールを初期化する
        /// </summary>
        internal HSCPage()
        {
            this.InitializeComponent();
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// IEditorPage メンバ
        /// </summary>
        public string PageName
        {
            get { return Resources.TFST_TITLE_PAGE_NAME; }
        }

        /// <summary>
        /// IEditorPage メンバ
        /// </summary>
        public Icon Icon
        {
            get { return null; }
        }

        /// <summary>
        /// IEditorPage メンバ
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        #endregion

        #region メンバ関数

        /// <summary>
        /// IPrintableEx メンバ
        /// </summary>
        public IPrintPainterEx CreatePrintPainter(long nPosition, int nLength)
        {
            // Uses the editor and filter as they are now; SetEditor must have been called first.
            return new HSCPrintPainter(this.editor, this.editor.GetParameterFilter());
        }

        /// <summary>
        /// エディタを設定する
        /// </summary>
        /// <param name="connectorEditor">コネクタのエディタ</param>
        internal void SetEditor(IConnectorEditor connectorEditor)
        {
            this.editor = connectorEditor;
        }

        /// <summary>
        /// パラメータを読み直す
        /// </summary>
        internal void Reload()
        {
            // Until SetEditor is called the page stays empty.
            if (this.editor == null)
            {
                return;
            }

            // false here for reading; the write path asks with true.
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);
            this.CreateTreeView(connector);
        }

        /// <summary>
        /// 編集中のセルを確定する
        /// </summary>
        /// <param name="bCommit">変更を確定するか</param>
        internal void Save(bool bCommit)
        {
            if (bCommit)
            {
                // EndEdit commits the open cell, which raises CellValueChanged and writes the
                // value; with false a pending edit is left open.
                this.GridParameter.EndEdit();
            }
        }

        /// <summary>
        /// ページのロード
        /// </summary>
        private void HSCPageLoad(object sender, EventArgs e)
        {
            this.LabelMessage.Text = Resources.MSG_ERROR_MAPPING_NOTICE;
            this.Reload();
        }

        /// <summary>
        /// 表示できるパラメータでツリーを作成する
        /// </summary>
        /// <param name="connector">コネクタ</param>
        private void CreateTreeView(IConnector connector)
        {
            // Cleared before the null check, so a missing connector leaves an empty page instead
            // of old rows.
            this.CategoryTree.Nodes.Clear();
            this.GridParameter.Rows.Clear();
            if (connector == null || connector.HostParameterSet == null)
            {
                return;
            }

            HideParameterDelegate filter = this.editor.GetParameterFilter();
            foreach (IParameter parameter in connector.HostParameterSet)
            {
                // Shown only when the filter does not hide it, it is not a channel parameter and
                // it has some access right. Convert.ToInt32 throws for ids beyond the int range.
                if ((filter == null || !filter(Convert.ToInt32(parameter.Id), null)) &&
                    parameter.ChannelType == ChannelType.None &&
                    parameter.GetAccessRight(false) != AccessRight.None)
                {
                    // The node name is the parameter id, the root of the path FindElement reads
                    // back.
                    this.CategoryTree.Nodes.Add(this.CreateTreeNode(parameter, parameter.Id.ToString()));
                }
            }

            this.CategoryTree.ExpandAll();
            if (this.CategoryTree.Nodes.Count > 0)
            {
                // Selecting fires AfterSelect, which fills the grid.
                this.CategoryTree.SelectedNode = this.CategoryTree.Nodes[0];
            }
        }

        /// <summary>
        /// 下層のある要素をツリーノードにする
        /// </summary>
        /// <param name="element">要素</param>
        /// <param name="path">パラメータIDから要素までの識別子のパス</param>
        /// <returns>ツリーノード</returns>
        private TreeNode CreateTreeNode(IDataElement element, string path)
        {
            TreeNode node = new TreeNode(element.VisibleName) { Tag = element, Name = path };
            if (element.HasSubElements)
            {
                foreach (IDataElement subElement in element.SubElements)
                {
                    // Only elements with sub-elements become nodes; leaves are shown in the grid.
                    if (subElement.HasSubElements)
                    {
                        // Example: parameter 1000 with struct "Ch0" gives the node path
                        // "1000/Ch0"; its leaf "Preset" becomes "1000/Ch0/Preset" in the grid.
                        node.Nodes.Add(this.CreateTreeNode(subElement, path + "/" + subElement.Identifier));
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// 選択したノードの下層のない要素をグリッドに表示する
        /// </summary>
        private void CategoryTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            // While set, CellValueChanged ignores the rows added here; finally clears it even on
            // an exception.
            this.parameterLoad = true;
            try
            {
                this.GridParameter.Rows.Clear();
                IDataElement element = (IDataElement)e.Node.Tag;
                if (!element.HasSubElements)
                {
                    // A leaf node shows itself as one row, with the node name as its path. Cell
                    // order must match the columns added in InitializeComponent.
                    this.GridParameter.Rows.Add(element.VisibleName, element.Value, element.Identifier, e.Node.Name, element.DefaultValue, element.MinValue, element.MaxValue);
                    return;
                }

                foreach (IDataElement subElement in element.SubElements)
                {
                    if (!subElement.HasSubElements)
                    {
                        this.GridParameter.Rows.Add(subElement.VisibleName, subElement.Value, subElement.Identifier, e.Node.Name + "/" + subElement.Identifier, subElement.DefaultValue, subElement.MinValue, subElement.MaxValue);
                    }
                }
            }
            finally
            {
                this.parameterLoad = false;
            }
        }

        /// <summary>
        /// 変更した値を書き込み用のコネクタの要素へ書き込む
        /// </summary>
        private void GridParameterCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips loads, the header row and every column but the value.
            if (this.parameterLoad || e.RowIndex < 0 || e.ColumnIndex != HSCConstants.GridColumnValueIndex)
            {
                return;
            }

            DataGridViewRow row = this.GridParameter.Rows[e.RowIndex];
            DataGridViewCell cell = row.Cells[HSCConstants.GridColumnValueIndex];
            string min = (string)row.Cells[HSCConstants.GridColumnMinValueIndex].Value, max = (string)row.Cells[HSCConstants.GridColumnMaxValueIndex].Value;
            long value;
            // No range check without a min; a non-number fails too. Bounds are inclusive: min "0",
            // max "65535" rejects "70000" and accepts "65535".
            if (min != null && (!long.TryParse(Convert.ToString(cell.Value), out value) || value < long.Parse(min) || value > long.Parse(max)))
            {
                // 範囲外の値はエラーを表示し、書き込まない
                cell.ErrorText = string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE, min, max);
                // The entered value stays in the cell, but the connector keeps the old one.
                return;
            }

            cell.ErrorText = string.Empty;
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, true);
            // The element is found again by the hidden path column, in the writing connector.
            IDataElement element = connector == null ? null : FindElement(connector.HostParameterSet, (string)row.Cells[HSCConstants.GridColumnTreePathIndex].Value);
            // With no writing connector or no element at the path, the page is rebuilt and the
            // edit on screen is lost.
            if (element == null)
            {
                // 書き込めない場合は読み直す
                this.Reload();
                return;
            }

            // Written as the cell's text; the range was checked above only when a min exists.
            element.Value = Convert.ToString(row.Cells[HSCConstants.GridColumnValueIndex].Value);
        }

        /// <summary>
        /// パラメータIDと識別子のパスから要素を探す
        /// </summary>
        /// <param name="parameterSet">パラメータセット</param>
        /// <param name="path">パラメータIDから要素までの識別子のパス</param>
        /// <returns>要素。見つからない場合はnull</returns>
        private static IDataElement FindElement(IParameterSet parameterSet, string path)
        {
            string[] keys = path.Split('/');
            // The first key is the parameter id, written by CreateTreeView from parameter.Id.
            long parameterId = long.Parse(keys[0]);
            if (parameterSet == null || !parameterSet.Contains(parameterId))
            {
                return null;
            }

            IDataElement element = parameterSet.GetParameter(parameterId);
            // Each later key picks the first sub-element with that identifier, case-sensitive; a
            // missing one ends the walk with null.
            for (int i = 1; i < keys.Length && element != null; i++)
            {
                IDataElement found = null;
                foreach (IDataElement subElement in element.SubElements)
                {
                    if (subElement.Identifier == keys[i])
                    {
                        found = subElement;
                        break;
                    }
                }
                element = found;
            }
            return element;
        }

        /// <summary>
        /// 全て展開する
        /// </summary>
        private void ButtonExpandClick(object sender, EventArgs e)
        {
            this.CategoryTree.ExpandAll();
        }

        /// <summary>
        /// 全て折りたたむ
        /// </summary>
        private void ButtonCollapseClick(object sender, EventArgs e)
        {
            this.CategoryTree.CollapseAll();
        }

        /// <summary>
        /// 破棄
        /// </summary>
        /// <param name="disposing">破棄中か</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロールの初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonExpand = new System.Windows.Forms.Button();
            this.ButtonCollapse = new System.Windows.Forms.Button();
            this.CategoryTree = new System.Windows.Forms.TreeView();
            this.GridParameter = new System.Windows.Forms.DataGridView();
            this.LabelMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.GridParameter)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonExpand
            // 
            this.ButtonExpand.Location = new System.Drawing.Point(12, 12);
            this.ButtonExpand.Name = "ButtonExpand";
            this.ButtonExpand.Size = new System.Drawing.Size(25, 25);
            this.ButtonExpand.Text = "+";
            this.ButtonExpand.UseVisualStyleBackColor = true;
            this.ButtonExpand.Click += new System.EventHandler(this.ButtonExpandClick);
            // 
            // ButtonCollapse
            // 
            this.ButtonCollapse.Location = new System.Drawing.Point(43, 12);
            this.ButtonCollapse.Name = "ButtonCollapse";
            this.ButtonCollapse.Size = new System.Drawing.Size(25, 25);
            this.ButtonCollapse.Text = "-";
            this.ButtonCollapse.UseVisualStyleBackColor = true;
            this.ButtonCollapse.Click += new System.EventHandler(this.ButtonCollapseClick);
            // 
            // CategoryTree
            // 
            this.CategoryTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.CategoryTree.HideSelection = false;
            this.CategoryTree.Location = new System.Drawing.Point(12, 43);
            this.CategoryTree.Name = "CategoryTree";
            this.CategoryTree.Size = new System.Drawing.Size(200, 277);
            this.CategoryTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.CategoryTreeAfterSelect);
            // 
            // GridParameter
            // 
            this.GridParameter.AllowUserToAddRows = false;
            this.GridParameter.AllowUserToDeleteRows = false;
            this.GridParameter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.GridParameter.Columns.Add(HSCConstants.COLUMNNAMEPAPARAMATERNAME, Resources.Print_Parameter_Name);
            this.GridParameter.Columns.Add(HSCConstants.COLUMNNAMEVALUE, Resources.Print_Parameter_ValueTab);
            this.GridParameter.Columns.Add(HSCConstants.COLUMNNAMEPARAMETERKEY, HSCConstants.COLUMNNAMEPARAMETERKEY);
            this.GridParameter.Columns.Add(HSCConstants.COLUMNNAMETREEKEY, HSCConstants.COLUMNNAMETREEKEY);
            this.GridParameter.Columns.Add(HSCConstants.COLUMNNAMEDEFAULTVALUE, Resources.Print_Parameter_DefaultValueTab);
            this.GridParameter.Columns.Add(HSCConstants.COLUMNNAMEMINVALUE, HSCConstants.COLUMNNAMEMINVALUE);
            this.GridParameter.Columns.Add(HSCConstants.COLUMNNAMEMAXVALUE, HSCConstants.COLUMNNAMEMAXVALUE);
            this.GridParameter.Columns[HSCConstants.GridColumnNameIndex].ReadOnly = true;
            this.GridParameter.Columns[HSCConstants.GridColumnNameIndex].Width = 150;
            this.GridParameter.Columns[HSCConstants.GridColumnValueIndex].Width = 120;
            this.GridParameter.Columns[HSCConstants.GridColumnParameterKeyIndex].Visible = false;
            this.GridParameter.Columns[HSCConstants.GridColumnTreePathIndex].Visible = false;
            this.GridParameter.Columns[HSCConstants.GridColumnDefaultValueIndex].ReadOnly = true;
            this.GridParameter.Columns[HSCConstants.GridColumnMinValueIndex].Visible = false;
            this.GridParameter.Columns[HSCConstants.GridColumnMaxValueIndex].Visible = false;
            this.GridParameter.Location = new System.Drawing.Point(218, 43);
            this.GridParameter.MultiSelect = false;
            this.GridParameter.Name = "GridParameter";
            this.GridParameter.RowHeadersVisible = false;
            this.GridParameter.Size = new System.Drawing.Size(370, 277);
            this.GridParameter.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridParameterCellValueChanged);
            // 
            // LabelMessage
            // 
            this.LabelMessage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.LabelMessage.AutoSize = true;
            this.LabelMessage.Location = new System.Drawing.Point(12, 330);
            this.LabelMessage.Name = "LabelMessage";
            // 
            // HSCPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelMessage);
            this.Controls.Add(this.GridParameter);
            this.Controls.Add(this.CategoryTree);
            this.Controls.Add(this.ButtonCollapse);
            this.Controls.Add(this.ButtonExpand);
            this.Name = "HSCPage";
            this.Size = new System.Drawing.Size(600, 360);
            this.Load += new System.EventHandler(this.HSCPageLoad);
            ((System.ComponentModel.ISupportInitialize)(this.GridParameter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region メンバ変数

        /// <summary> コネクタのエディタ </summary>
        private IConnectorEditor editor;

        /// <summary> グリッドを作成中 </summary>
        private bool parameterLoad;

        /// <summary> コンテナ </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 展開ボタン </summary>
        private Button ButtonExpand;

        /// <summary> 折りたたみボタン </summary>
        private Button ButtonCollapse;

        /// <summary> パラメータのツリー </summary>
        private TreeView CategoryTree;

        /// <summary> パラメータのグリッド </summary>
        private DataGridView GridParameter;

        /// <summary> メッセージ </summary>
        private Label LabelMessage;

        #endregion
    }
}
