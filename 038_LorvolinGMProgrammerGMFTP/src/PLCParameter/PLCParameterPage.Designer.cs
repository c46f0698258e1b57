using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core.Printing;
using static _3S.ElreVia.Core.SystemInstances;
using Lorvolin.GMProgrammer.GMCommon;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Net;
using ObjectsResources = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;

namespace Lorvolin.GMProgrammer.GMFTP.PLCParameter
{
	class PLCParameterPage : UserControl, IEditorPage, IPrintableEx
    {
        private static string parameterNodeName = String.Empty;
        private IConnectorEditor editor = null;
        private bool flgReload = false;
        private System.Windows.Forms.Label LabelParameterSettings;
        private System.Windows.Forms.Button ButtonExpand;
        private System.Windows.Forms.Button ButtonCollapse;
        private System.Windows.Forms.DataGridView GridParameter;
        private System.Windows.Forms.TreeView CategoryTree;
        private System.Windows.Forms.Label LabelCategory;
        private System.Windows.Forms.Label LabelParameterHeader;
        private System.Windows.Forms.Label LabelValueHeader;
        private System.Windows.Forms.TableLayoutPanel TLPAnalogPulseIOPage;
        private Panel WarningPanal;
        private Label WarningLable;
        private PictureBox WarningPictureBox;
        private bool flagValid = true;
        private Dictionary<string, string> connectChannelDictionary = new Dictionary<string, string>();
        private Dictionary<string, Tuple<string, string>> treePathDictionary = new Dictionary<string, Tuple<string, string>>();
        private System.Windows.Forms.MouseButtons treeClickButton = MouseButtons.None;
        private System.Windows.Forms.TreeNode previousSelectedNode = null;
        private DataGridViewComboBoxEditingControl dataGridViewComboBox = null;
        private TextBox passWordTextBox = null;
        private System.ComponentModel.IContainer components = null;

        internal PLCParameterPage()
        {
            InitializeComponent();
        }
        public string PageName
        {
            get
            {
                return ObjectsResources.PLCParameterPageName;
            }
        }
        public System.Drawing.Icon Icon
        {
            get { return null; }
        }
        public System.Windows.Forms.Control Control
        {
            get { return this; }
        }

        public static string ParameterNodeName
        {
            get { return PLCParameterPage.parameterNodeName; }
            set { PLCParameterPage.parameterNodeName = value; }
        }

        IPrintPainterEx IPrintableEx.CreatePrintPainter(long position_In, int size_In)
        {
            return new PLCParameterPrintPainter(this.editor, this.editor.GetParameterFilter());
        }

        internal void SetEditor(IConnectorEditor connectorEditor)
        {
            this.editor = connectorEditor;
        }
        internal void Reload()
        {
            try
            {
                flgReload = true;
                if (this.editor == null)
                {
                    return;
                }
                IConnector conn = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);
            }
            finally
            {
                this.flgReload = false;
            }
        }

        internal void Save(bool bCommit)
        {
            DataGridViewCell dg = this.GridParameter.CurrentCell;
            DataGridViewComboBoxCell comboBoxCell = dg as DataGridViewComboBoxCell;
            if (comboBoxCell == null)
            {
                this.GridParameter.EndEdit();
            }
            if (dg == null)
            {
                return;
            }
            else if (dg != null)
            {
                IDataElement el = (IDataElement)this.GridParameter.Rows[dg.RowIndex].Tag;
                if (el.IsRangeType)
                {
                    string val = dg.Value?.ToString();
                    if (!String.IsNullOrEmpty(val))
                    {
                        dg.Value = dg.Value.ToString();
                    }
                }
            }
        }

        private void PLCParameterPageLoad(object sender, EventArgs e)
        {
            flgReload = true;
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);
            CreateTreeView(connector);
            CreatConnectChannelDictionary(connector.HostParameterSet);
            CreateGridView();
            CategoryTree.SelectedNode = null;
            this.CategoryTree.ExpandAll();
            this.CategoryTree.Nodes[0].EnsureVisible();
            flgReload = false;        
        }

        private void CreateGridView()
        {
            #region グリッド用PI作成
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);
            IParameterSet ps = connector.HostParameterSet;
            //テーブルに念の為ヘッダーテキストを代入
            if (ps != null)
            {
                GridParameter.Columns.Add("ClmParameter", this.LabelParameterHeader.Text.ToString());
                GridParameter.Columns.Add("ClmValue", this.LabelValueHeader.Text.ToString());
                #region 非表示にてグリッドビュー内制御に使用する列
                GridParameter.Columns.Add("ParameterKey", "ParameterKey");
                GridParameter.Columns.Add("TreeKey", "TreeKey");
                GridParameter.Columns.Add("DefaultValue", "DefaultValue");
                GridParameter.Columns.Add("MinValue", "MinValue");
                GridParameter.Columns.Add("MaxValue", "MaxValue");
                #endregion
                //各カラムの見栄えや使用方法の設定
                GridParameter.Columns["ClmParameter"].Width = 250;
                GridParameter.Columns["ClmParameter"].ReadOnly = true;
                GridParameter.Columns["ClmParameter"].SortMode = DataGridViewColumnSortMode.NotSortable;
                
                GridParameter.Columns["ClmValue"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                GridParameter.Columns["ClmValue"].SortMode = DataGridViewColumnSortMode.NotSortable;
                //非表示
                GridParameter.Columns["ParameterKey"].Visible = false;
                GridParameter.Columns["TreeKey"].Visible = false;
                GridParameter.Columns["DefaultValue"].Visible = false;
                GridParameter.Columns["MinValue"].Visible = false;
                GridParameter.Columns["MaxValue"].Visible = false;

                CreateGridRows(ps);
            }

            //すべての行を非表示
            for (int i = 0; i < this.GridParameter.Rows.Count; i++)
            {
                GridParameter.Rows[i].Visible = false;
            }
            GridParameter.MultiSelect = false;
            #endregion
        }

        //再帰処理にて行を作成
        private void CreateGridRows(System.Collections.IEnumerable subElements)
        {
            foreach (IDataElement elem in subElements)
            {
                CreateGridRow(elem);
                if (elem.HasSubElements && elem.SubElements.Count > 0)
                {
                    CreateGridRows(elem.SubElements);
                }
            }
        }
        private void CreatConnectChannelDictionary(System.Collections.IEnumerable subElements, IDataElement nodeDataElement = null)
        {
            foreach (IDataElement elem in subElements)
            {
                if (elem.HasSubElements)
                {
                    CreatConnectChannelDictionary(elem.SubElements, elem);
                }
                else
                {
                    if (!connectChannelDictionary.ContainsKey(elem.Identifier))
                    {
                        Tuple<string, string> tv = null;
                        //PIノードにぶら下がっているのでパラメータ名をそのまま使用（型対命名規則はここに集約）
                        if (elem is IParameter)
                        {
                            tv = Tuple.Create(elem.VisibleName, elem.VisibleName);
                        }
                        //EtherNetノードにぶら下がっているのでパラメータ名をそのまま使用
                        else if (elem.Identifier.Equals("eth1_NetworkSettings_t_eth1_IPAddress") ||
                                elem.Identifier.Equals("eth1_NetworkSettings_t_eth1_SubnetMask") ||
                                elem.Identifier.Equals("eth1_NetworkSettings_t_eth1_DefaultGateway") ||
                                elem.Identifier.Equals("eth2_NetworkSettings_t_eth2_IPAddress") ||
                                elem.Identifier.Equals("eth2_NetworkSettings_t_eth2_SubnetMask") ||
                                elem.Identifier.Equals("eth2_NetworkSettings_t_eth2_DefaultGateway"))
                        {
                            var connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);
                            tv = Tuple.Create(FindElementForIdentifier(connector.HostParameterSet, "2300000001").VisibleName, elem.VisibleName);
                        }
                        else if (elem.Identifier.Equals("FtpAccount_t_UserName") ||
                                elem.Identifier.Equals("FtpAccount_t_Password") ||
                                elem.Identifier.Equals("SslTls_t_UseSslTls") ||
                                elem.Identifier.Equals("SslTls_t_Password"))
                        {
                            var connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);
                            tv = Tuple.Create(FindElementForIdentifier(connector.HostParameterSet, "2300000002").VisibleName, elem.VisibleName);
                        }
                        else
                        {
                            tv = Tuple.Create(nodeDataElement.VisibleName, elem.VisibleName);
                        }
                        treePathDictionary.Add(elem.Identifier, tv);//treePathDictionaryにIdentifierと親要素の名前と子要素の名前を登録
                        if (elem.BaseType.Equals("STRING"))
                        {
                            connectChannelDictionary.Add(elem.Identifier, elem.Value.Trim('\''));
                        }
                        else
                        {
                            connectChannelDictionary.Add(elem.Identifier, elem.Value);
                        }

                    }
                }
            }
        }
        private void CreateGridRow(IDataElement element)
        {
            if (String.IsNullOrEmpty(element.Identifier))
            {
                return;
            }
            // CVは非表示
            if (((IDataElement6)element).GetAccessRight(false) == 0)
            {
                return;
            }
            if (!treePathDictionary.ContainsKey(element.Identifier))
            {
                return;
            }
            var path = GetFullPath(treePathDictionary[element.Identifier].Item1, CategoryTree.Nodes);
            if (path == null)
            {
                return;
            }
            if (element.IsEnumeration)
            {
                //コンボボックスを使う場合はGrid内container要素をコンボボックスに上書き
                DataGridViewComboBoxCell cmbtmp = new DataGridViewComboBoxCell();

                StringBuilder ToolTipStr = new StringBuilder();
                System.Data.DataTable data = new System.Data.DataTable();
                //データテーブルの初期設定
                data.Columns.Add("text", typeof(String));
                data.Columns.Add("val", typeof(String));
                //コンボボックスの要素追加
                for (int i = 0; i < ((IEnumerationDataElement)element).EnumerationValues.Length; i++)
                {
                    IEnumerationValue ev = ((IEnumerationDataElement)element).EnumerationValues[i];
                    DataRow dr = data.NewRow();
                    dr["text"] = ev.VisibleName;
                    dr["val"] = ((IEnumerationDataElement)element).GetValueForEnumeration(ev);
                    data.Rows.Add(dr);
                    ToolTipStr.AppendLine(ev.VisibleName);
                }
                cmbtmp.DisplayMember = "text";//コンボボックスに表示する文字列
                cmbtmp.ValueMember = "val";//コンボボックスに表示する値
                cmbtmp.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                cmbtmp.DisplayStyleForCurrentCellOnly = true;

                cmbtmp.DataSource = data;
                if (connectChannelDictionary.ContainsKey(element.Identifier))
                {
                    cmbtmp.Value = connectChannelDictionary[element.Identifier];
                }
                else
                {
                    cmbtmp.Value = element.Value;
                }

                //行追加               
                GridParameter.Rows.Add();
                //行にタグ追加など               
                GridParameter.Rows[GridParameter.RowCount - 1].Tag = element;
                GridParameter[0, GridParameter.RowCount - 1].Value = element.VisibleName;
                GridParameter[1, GridParameter.RowCount - 1] = cmbtmp;
                GridParameter[1, GridParameter.RowCount - 1].Value = element.Value;
                GridParameter[1, GridParameter.RowCount - 1].ToolTipText = ToolTipStr.ToString();
                GridParameter[2, GridParameter.RowCount - 1].Value = element.Identifier;
                GridParameter[3, GridParameter.RowCount - 1].Value = path;
                GridParameter[4, GridParameter.RowCount - 1].Value = element.DefaultValue;
            }
            else if (element.IsRangeType)
            {
                GridParameter.Rows.Add();
                GridParameter.Rows[GridParameter.RowCount - 1].Tag = element;
                #region テーブル値セット

                if (String.IsNullOrEmpty(element.Value))
                {
                    GridParameter[1, GridParameter.RowCount - 1].Value = element.DefaultValue;
                }
                else
                {
                    if (connectChannelDictionary.ContainsKey(element.Identifier))
                    {
                        GridParameter[1, GridParameter.RowCount - 1].Value = connectChannelDictionary[element.Identifier];
                    }
                    else
                    {
                        GridParameter[1, GridParameter.RowCount - 1].Value = element.Value;
                    }
                }
                #endregion

                GridParameter[0, GridParameter.RowCount - 1].Value = element.VisibleName;
                GridParameter[2, GridParameter.RowCount - 1].Value = element.Identifier;
                GridParameter[5, GridParameter.RowCount - 1].Value = element.MinValue;
                GridParameter[6, GridParameter.RowCount - 1].Value = element.MaxValue;
                GridParameter[3, GridParameter.RowCount - 1].Value = path;
                GridParameter[4, GridParameter.RowCount - 1].Value = element.DefaultValue;
            }
            else if (!element.HasSubElements)
            {
                GridParameter.Rows.Add();
                GridParameter.Rows[GridParameter.RowCount - 1].Tag = element;
                #region テーブル値セット
                if (String.IsNullOrEmpty(element.Value))
                {
                    GridParameter[1, GridParameter.RowCount - 1].Value = element.DefaultValue.Trim('\'');
                }
                else
                {
                    if (connectChannelDictionary.ContainsKey(element.Identifier))
                    {
                        GridParameter[1, GridParameter.RowCount - 1].Value = connectChannelDictionary[element.Identifier];
                        //パスワードを●に変更
                        if (element.Identifier.Equals("FtpAccount_t_Password"))
                        {
                            GridParameter[1, GridParameter.RowCount - 1].Value = new string('●', connectChannelDictionary[element.Identifier].Length);
                        }
                    }
                    else
                    {
                        GridParameter[1, GridParameter.RowCount - 1].Value = element.Value.Trim('\'');
                        //パスワードを●に変更
                        if (element.Identifier.Equals("FtpAccount_t_Password"))
                        {
                            GridParameter[1, GridParameter.RowCount - 1].Value = new string('●', element.Value.Trim('\'').Length);
                        }
                    }
                }
                #endregion
                GridParameter[0, GridParameter.RowCount - 1].Value = element.VisibleName;
                GridParameter[2, GridParameter.RowCount - 1].Value = element.Identifier;
                GridParameter[3, GridParameter.RowCount - 1].Value = path;
                GridParameter[4, GridParameter.RowCount - 1].Value = element.DefaultValue.Trim('\'');
            }
        }
        #region ツリー作成関連
        private void CreateTreeView(IConnector connector)
        {
            IParameterSet ps = connector.HostParameterSet;

            ParameterNodeName = connector.VisibleInterfaceName;                //最初のノードの直下に入る内容を設定
            string nodeKey = connector.VisibleInterfaceName;
            string nodeValue = connector.VisibleInterfaceName;
            TreeNode configTreeNode = CreateTreeNode(nodeKey, nodeValue, connector);
            foreach (IParameter parameter in ps)
            {
                CreateTree(configTreeNode, parameter);
            }
            CategoryTree.Nodes.Add(configTreeNode);           
        }
        //再帰処理にてツリー作成 
        private void CreateTree(TreeNode parentTreeNode, IDataElement treeNodeElement)
        {
            #region ビュー展開時は、下記ノードは展開しない
            if (treeNodeElement.Identifier.Equals("NetworkSettings_t_eth1_NetworkSettings"))
            {
                return;
            }
            if (treeNodeElement.Identifier.Equals("NetworkSettings_t_eth2_NetworkSettings"))
            {
                return;
            }
            if (treeNodeElement.Identifier.Equals("FtpSetting_t_Account"))
            {
                return;
            }
            if (treeNodeElement.Identifier.Equals("FtpSetting_t_SslTls"))
            {
                return;
            }
            #endregion ビュー展開時は、下記ノードは展開しない

            if (treeNodeElement.HasSubElements && treeNodeElement.SubElements.Count > 0)
            {
                string nodeKey = treeNodeElement.VisibleName;
                string nodeValue = treeNodeElement.VisibleName;
                TreeNode subTreeNode = CreateTreeNode(nodeKey, nodeValue, treeNodeElement);
                parentTreeNode.Nodes.Add(subTreeNode);

                //子要素に再帰
                foreach (IDataElement child in treeNodeElement.SubElements)
                {
                    CreateTree(subTreeNode, child);
                }
            }
            else if (treeNodeElement is IParameter)
            {
                string nodeKey = treeNodeElement.VisibleName;
                string nodeValue = treeNodeElement.VisibleName;
                TreeNode subTreeNode = CreateTreeNode(nodeKey, nodeValue, treeNodeElement);
                parentTreeNode.Nodes.Add(subTreeNode);
            }
        }

        private TreeNode CreateTreeNode(string name, string text, object parameter)
        {
            TreeNode treeNode = new TreeNode();
            treeNode.Name = name;
            treeNode.Text = text;//表示名
            treeNode.Tag = parameter;
            return treeNode;
        }
        
        private string GetFullPath(string nodeName, TreeNodeCollection nodeCollection)
        {
            foreach (TreeNode node in nodeCollection)
            {
                if (node.Name.IndexOf(nodeName) > -1)
                {
                    return node.FullPath;
                }
                else if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    var path = GetFullPath(nodeName, node.Nodes);
                    if (path != null)
                    {
                        return path;
                    }
                }
            }

            return null;
        }

        private TreeNode FindNodeAtFullPath(string path, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.FullPath.Equals(path))
                {
                    return node;
                }
                if (node.Nodes.Count > 0)
                {
                    var matchingNode = FindNodeAtFullPath(path, node.Nodes);
                    if (matchingNode != null)
                    {
                        return matchingNode;
                    }
                }
            }
            return null;
        }
        #endregion

        //VisibleNameをKeyに、IDataElementを探して返却
        private IDataElement FindElementForName(IDataElementCollection subElements, string findKey)
        {
            foreach (IDataElement elem in subElements)
            {
                if (elem.VisibleName.Equals(findKey))
                {
                    return elem;
                }
                else if (elem.SubElements.Count > 0)
                {
                    IDataElement findElem = FindElementForName(elem.SubElements, findKey);
                    if (findElem != null)
                    {
                        return findElem;
                    }
                }

            }
            return null;
        }
        //Identifierをキーに行インデックスを取得
        private int FindRowIndexForIdentifier(string findKey)
        {
            foreach (DataGridViewRow dr in GridParameter.Rows)
            {
                if (((IDataElement)dr.Tag).Identifier.Equals(findKey))
                {
                    return dr.Index;
                }
            }
            return -1;
        }
        //Identifierをキーに行バリューを取得
        private object FindRowValueForIdentifier(string findKey)
        {
            foreach (DataGridViewRow dr in GridParameter.Rows)
            {
                if (((IDataElement)dr.Tag).Identifier.Equals(findKey))
                {
                    if (GridParameter[1, dr.Index].Value != null)
                    {
                        string value = GridParameter[1, dr.Index].Value.ToString();
                        long valueNum = 0;

                        if (findKey.Equals("FtpAccount_t_Password"))
                        {
                            var connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);
                            value = FindElementForIdentifier(connector.HostParameterSet, findKey).Value.Trim('\'');
                        }

                        if (!long.TryParse(value, out valueNum))
                        {
                            //String型の場合は文字の前後に不要な['']が入るため、そのまま得る
                            if (!((IDataElement)dr.Tag).BaseType.Equals("STRING"))
                            { 
                                value = ((IDataElement)dr.Tag).Value.ToString();
                            }
                        }
                        return value;
                    }
                }
            }
            return null;
        }

        //IdentifierをKeyに、IDataElementを探して返却
        private IDataElement FindElementForIdentifier(System.Collections.IEnumerable subElements, string findKey)
        {
            foreach (IDataElement elem in subElements)
            {
                if (elem.Identifier.Equals(findKey))
                {
                    return elem;
                }
                else if (elem.SubElements.Count > 0)
                {
                    IDataElement findElem = FindElementForIdentifier(elem.SubElements, findKey);
                    if (findElem != null)
                    {
                        return findElem;
                    }
                }

            }
            return null;
        }

        #region ボタン操作関連
        /// <summary>
        /// 拡張ボタンクリックイベントALL展開のOCを実行
        /// </summary>
        private void ButtonExpandClick(object sender, EventArgs e)
        {
            this.CategoryTree.ExpandAll();
            this.CategoryTree.Nodes[0].EnsureVisible();
        }

        /// <summary>
        /// 折りたたみボタンクリックイベント倍全ノード折りたたみを実行
        /// </summary>
        private void ButtonCollapseClick(object sender, EventArgs e)
        {
            //前回色付けをしたノードと「折りたたみ時に選択していたノード」を同じにし、全ノードを折りたたみ、折りたたみに使用したノードに色付け
            if (CategoryTree.SelectedNode != null)
            {
                previousSelectedNode = CategoryTree.SelectedNode;
            }
            if (previousSelectedNode != null)
            {
                previousSelectedNode.BackColor = this.CategoryTree.BackColor;
                previousSelectedNode.ForeColor = this.CategoryTree.ForeColor;
            }
            this.CategoryTree.CollapseAll();
            if (CategoryTree.SelectedNode != null)
            {
                for (int i = 0; i < GridParameter.Rows.Count; i++)
                {
                    if (CategoryTree.SelectedNode.FullPath.Equals(GridParameter[3, i].Value))
                    {
                        GridParameter.Rows[i].Visible = true;
                    }
                    else
                    {
                        GridParameter.Rows[i].Visible = false;

                    }
                }

                CategoryTree.SelectedNode.BackColor = SystemColors.Highlight;
                CategoryTree.SelectedNode.ForeColor = Color.White;
                previousSelectedNode = CategoryTree.SelectedNode;
            }
        }
        
        void GridParameter_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // 編集のために表示されているコントロールがDataGridViewComboBoxEditingControlか調べる
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                if (dgv.CurrentCell is DataGridViewComboBoxCell)
                {
                    DataGridViewComboBoxCell dgvComboBoxCell = dgv.CurrentCell as DataGridViewComboBoxCell;
                    if (dgvComboBoxCell.DisplayStyle.ToString() == DataGridViewComboBoxDisplayStyle.ComboBox.ToString())
                    {
                        // この場合は編集のため表示されているコントロールをEventHandler付きのオブジェクトとして取得
                        // DataGridView上で発生しているイベントを捕まえるために使用
                        dataGridViewComboBox = (DataGridViewComboBoxEditingControl)e.Control;
                        dataGridViewComboBox.SelectedIndexChanged += new EventHandler(DataGridViewComboBox_SelectedIndexChanged);
                        dataGridViewComboBox.LostFocus += new EventHandler(DataGridViewComboBox_LostFocus);
                    }
                }
            }

            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                flagValid = false;
                // 編集中のセルがテキストボックスセルの場合は入力しているかを判断するフラグを代入
                if (dgv.CurrentCell is DataGridViewTextBoxCell && ((IDataElement2)GridParameter.Rows[dgv.CurrentCell.RowIndex].Tag).Identifier.Equals("FtpAccount_t_Password"))
                {
                    passWordTextBox = e.Control as TextBox;
                    if (passWordTextBox != null)
                    {
                        passWordTextBox.Text = connectChannelDictionary["FtpAccount_t_Password"];
                        passWordTextBox.PasswordChar = '\u25CF';
                    }
                }
                else if (dgv.CurrentCell is DataGridViewTextBoxCell && !((IDataElement2)GridParameter.Rows[dgv.CurrentCell.RowIndex].Tag).Identifier.Equals("FtpAccount_t_Password"))
                {
                    TextBox textBox = e.Control as TextBox;
                    if (textBox != null)
                    {
                        textBox.PasswordChar = '\0';
                    }
                }

            }
        }

        private void DataGridViewComboBox_LostFocus(object sender, EventArgs e)
        {
            try
            {
                //DataGridViewが自らはLostFocusしない。
                if (!GridParameter.Focused)
                {
                    GridParameter.EndEdit();
                }

                //GridParameterに値が設定されていればコンボボックスの値変更イベントを実行
                GridParameter_CellEndEdit(sender, null);
            }
            catch
            {

            }
        }

        private void GridParameter_CellEndEdit(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (dataGridViewComboBox != null)
            {
                dataGridViewComboBox.SelectedIndexChanged -= new EventHandler(DataGridViewComboBox_SelectedIndexChanged);
                dataGridViewComboBox.LostFocus -= new EventHandler(DataGridViewComboBox_LostFocus);
                dataGridViewComboBox = null;
            }
        }

        private void DataGridViewComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl cb = (DataGridViewComboBoxEditingControl)sender;
            DataGridViewCellEventArgs args = new DataGridViewCellEventArgs(1, cb.EditingControlRowIndex);
            String val = cb.SelectedValue as String;
            string changeKey = ((IDataElement)GridParameter.Rows[args.RowIndex].Tag).Identifier;

            //FTP有効時は関連項目を再チェック
            if (changeKey.Equals("FtpSetting_t_FtpEnable") && cb.SelectedValue.Equals("1"))
            {
                if (FindRowIndexForIdentifier("FtpSetting_t_FtpDisconnectTime") != -1)
                {
                    DataGridViewCell timeCell = GridParameter[1, FindRowIndexForIdentifier("FtpSetting_t_FtpDisconnectTime")];
                    string timeValue = (string)FindRowValueForIdentifier("FtpSetting_t_FtpDisconnectTime");
                    if (String.IsNullOrEmpty(timeValue))
                    {
                        timeCell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_VALUE;
                    }
                    else
                    {
                        for (int i = 0; i < timeValue.Length; i++)
                        {
                            Int64 outDigit = 0;
                            if (!Int64.TryParse(timeValue.Substring(i, 1), out outDigit) && (i != 0 || timeValue.Substring(0, 1) != "-"))
                            {
                                double outDouble = 0;
                                if (Double.TryParse(timeValue, out outDouble))
                                {
                                    timeCell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NUMBER_SEISU;
                                }
                                else
                                {
                                    timeCell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NUMBER_HANKAKU;
                                }
                            }
                        }
                    }
                    if (timeCell.ErrorText.Equals(String.Empty))
                    {
                        Int64 min = 300;
                        Int64 max = 4294967295;
                        Int64 parsedTime;
                        if (!(timeValue.Length <= 18 && Int64.TryParse(timeValue, out parsedTime) && min <= parsedTime && max >= parsedTime))
                        {
                            timeCell.ErrorText = String.Format(ObjectsResources.MESSAGE_ERROR_INPUT_NUMBER_RANGE, min.ToString(), max.ToString());
                        }
                    }
                }
                if (FindRowIndexForIdentifier("FtpAccount_t_UserName") != -1)
                {
                    DataGridViewCell userCell = GridParameter[1, FindRowIndexForIdentifier("FtpAccount_t_UserName")];
                    string userName = (string)FindRowValueForIdentifier("FtpAccount_t_UserName");
                    if (String.IsNullOrEmpty(userName))
                    {
                        userCell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_VALUE;
                    }
                    else if (!Regex.IsMatch(userName.Trim('\''), @"^[a-zA-Z0-9_]{4,32}$") || userName.Equals("root"))
                    {
                        userCell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_USERNAME;
                    }
                }
                if (FindRowIndexForIdentifier("FtpAccount_t_Password") != -1)
                {
                    DataGridViewCell passwordCell = GridParameter[1, FindRowIndexForIdentifier("FtpAccount_t_Password")];
                    string password = (string)FindRowValueForIdentifier("FtpAccount_t_Password");
                    if (String.IsNullOrEmpty(password))
                    {
                        passwordCell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_VALUE;
                    }
                    else if (!Regex.IsMatch(password.Trim('\''), "^(?:(?=.*[A-Z])(?=.*[a-z])(?=.*[0-9])|(?=.*[A-Z])(?=.*[a-z])(?=.*[^A-Za-z0-9])|(?=.*[A-Z])(?=.*[0-9])(?=.*[^A-Za-z0-9])|(?=.*[a-z])(?=.*[0-9])(?=.*[^A-Za-z0-9]))[a-zA-Z0-9 !#$%&()*+-./:;<=>?@\\[\\]^_{|}~]{8,32}$"))
                    {
                        passwordCell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_PASSWORD;
                    }
                }
            }
            //FTP無効時は関連項目のエラーを解除
            else if (changeKey.Equals("FtpSetting_t_FtpEnable") && cb.SelectedValue.Equals("0"))
            {
                if (FindRowIndexForIdentifier("FtpSetting_t_FtpDisconnectTime") != -1)
                {
                    DataGridViewCell timeCell = GridParameter[1, FindRowIndexForIdentifier("FtpSetting_t_FtpDisconnectTime")];
                    timeCell.ErrorText = String.Empty;
                }
                if (FindRowIndexForIdentifier("FtpAccount_t_UserName") != -1)
                {
                    DataGridViewCell userCell = GridParameter[1, FindRowIndexForIdentifier("FtpAccount_t_UserName")];
                    userCell.ErrorText = String.Empty;
                }
                if (FindRowIndexForIdentifier("FtpAccount_t_Password") != -1)
                {
                    DataGridViewCell passwordCell = GridParameter[1, FindRowIndexForIdentifier("FtpAccount_t_Password")];
                    passwordCell.ErrorText = String.Empty;
                }
            }

            GridParameter[args.ColumnIndex, args.RowIndex].Value = val;
            if (connectChannelDictionary.ContainsKey(changeKey))
            {
                connectChannelDictionary[changeKey] = GridParameter[args.ColumnIndex, args.RowIndex].Value.ToString();
            }
            GridParameterCellValueChanged(sender, args);
        }

        #endregion 

        private void GridParameterCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (flgReload || this.editor == null)
            {
                return;
            }

            int editedRow = e.RowIndex;
            int editedCol = e.ColumnIndex;

            DataGridViewCell valueCell = GridParameter[1, editedRow]; 

            //識別子のセルが空だったら（解釈できない値だったら）なにもしない
            object key = GridParameter[2, editedRow].Value;
            object val = GridParameter[1, editedRow].Value;

            if (val == null)
            {
                WarningPanal.Visible = true;
                return;
                
            }
            if (key == null)
            {
                return;
            }

            TreeNode srcNode = this.CategoryTree.SelectedNode;

            UpdateConnectorValue(key, val, valueCell);
            this.CategoryTree.SelectedNode = srcNode;
        }

        private void ChangeGridCellEnabled()
        {
            //通信対象ノードが選択されている場合は処理中断
            if (CategoryTree.SelectedNode.Tag is IConnector)
            {
                return;
            }
            //FTPSettingだけを処理
            if(CategoryTree.SelectedNode != null && ((IDataElement)CategoryTree.SelectedNode.Tag).Identifier.Equals("2300000002"))
            {
                //FTP有効でのダミーファイル送受信コンボボックスを処理
                if (FindRowIndexForIdentifier("FtpSetting_t_FtpEnable") != -1 && FindRowIndexForIdentifier("FtpSetting_t_FtpDisconnectTime") != -1)
                {
                    if (connectChannelDictionary.ContainsKey("FtpSetting_t_FtpEnable") &&
                        connectChannelDictionary.ContainsKey("FtpSetting_t_FtpDisconnectTime"))
                    {
                        if (connectChannelDictionary["FtpSetting_t_FtpEnable"].Equals("0"))
                        {
                            GridParameter.Rows[FindRowIndexForIdentifier("FtpSetting_t_FtpDisconnectTime")].ReadOnly = true;
                            GridParameter[1, FindRowIndexForIdentifier("FtpSetting_t_FtpDisconnectTime")].Style.BackColor = Color.LightGray;
                        }
                        else if (connectChannelDictionary["FtpSetting_t_FtpEnable"].Equals("1"))
                        {
                            GridParameter.Rows[FindRowIndexForIdentifier("FtpSetting_t_FtpDisconnectTime")].ReadOnly = false;
                            GridParameter[1, FindRowIndexForIdentifier("FtpSetting_t_FtpDisconnectTime")].Style.BackColor = Color.White;
                        }
                    }
                }
            }
            //FTPアカウントを処理
            if (CategoryTree.SelectedNode != null && ((IDataElement)CategoryTree.SelectedNode.Tag).Identifier.Equals("2300000002"))
            {

                if (connectChannelDictionary.ContainsKey("FtpSetting_t_FtpEnable"))
                {
                    if (connectChannelDictionary["FtpSetting_t_FtpEnable"].Equals("0"))
                    {
                        int i = FindRowIndexForIdentifier("FtpAccount_t_UserName");
                        GridParameter.Rows[i].ReadOnly = true;
                        GridParameter.Rows[i + 1].ReadOnly = true;
                        GridParameter[1, i].Style.BackColor = Color.LightGray;
                        GridParameter[1, i + 1].Style.BackColor = Color.LightGray;
                    }
                    else if (connectChannelDictionary["FtpSetting_t_FtpEnable"].Equals("1"))
                    {
                        int i = FindRowIndexForIdentifier("FtpAccount_t_UserName");
                        GridParameter.Rows[i].ReadOnly = false;
                        GridParameter.Rows[i + 1].ReadOnly = false;
                        GridParameter[1, i].Style.BackColor = Color.White;
                        GridParameter[1, i + 1].Style.BackColor = Color.White;
                    }
                }
            }
            //FTPSSLTLSを処理
            if (CategoryTree.SelectedNode != null && ((IDataElement)CategoryTree.SelectedNode.Tag).Identifier.Equals("2300000002"))
            {

                if (connectChannelDictionary.ContainsKey("FtpSetting_t_FtpEnable"))
                {
                    if (connectChannelDictionary["FtpSetting_t_FtpEnable"].Equals("0"))
                    {
                        int i = FindRowIndexForIdentifier("SslTls_t_UseSslTls");
                        GridParameter.Rows[i].ReadOnly = true;
                        GridParameter[1, i].Style.BackColor = Color.LightGray;
                        DataGridViewComboBoxCell cb1 = GridParameter[1, i] as DataGridViewComboBoxCell;
                        if (cb1 != null) 
                        {cb1.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;}
                        GridParameter.Rows[i + 1].ReadOnly = true;
                        GridParameter[1, i + 1].Style.BackColor = Color.LightGray;
                        DataGridViewComboBoxCell cb2 = GridParameter[1, i + 1] as DataGridViewComboBoxCell;
                        if (cb2 != null) 
                        {cb2.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;}
                    }
                    else if (connectChannelDictionary["FtpSetting_t_FtpEnable"].Equals("1"))
                    {
                        int i = FindRowIndexForIdentifier("SslTls_t_UseSslTls");
                        GridParameter.Rows[i].ReadOnly = false;
                        GridParameter[1, i].Style.BackColor = Color.White;
                        DataGridViewComboBoxCell cb1 = GridParameter[1, i] as DataGridViewComboBoxCell;
                        if (cb1 != null) 
                        {cb1.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;}
                        if (connectChannelDictionary.ContainsKey("SslTls_t_UseSslTls"))
                        {
                            if (connectChannelDictionary["SslTls_t_UseSslTls"].Equals("0"))
                            {
                                GridParameter.Rows[FindRowIndexForIdentifier("SslTls_t_Password")].ReadOnly = true;
                                GridParameter[1, FindRowIndexForIdentifier("SslTls_t_Password")].Style.BackColor = Color.LightGray;
                                DataGridViewComboBoxCell cb2 = GridParameter[1, FindRowIndexForIdentifier("SslTls_t_Password")] as DataGridViewComboBoxCell;
                                if (cb2 != null) 
                                {cb2.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;}

                            }
                            else if (connectChannelDictionary["SslTls_t_UseSslTls"].Equals("1"))
                            {
                                GridParameter.Rows[FindRowIndexForIdentifier("SslTls_t_Password")].ReadOnly = false;
                                GridParameter[1, FindRowIndexForIdentifier("SslTls_t_Password")].Style.BackColor = Color.White;
                                DataGridViewComboBoxCell cb2 = GridParameter[1, FindRowIndexForIdentifier("SslTls_t_Password")] as DataGridViewComboBoxCell;
                                if (cb2 != null) 
                                {cb2.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;}
                            }
                        }
                    }
                }
            }

            

        }

        /// <summary>
        /// テーブルのリストボックスセルクリックでドロップダウンリスト開閉
        /// </summary>
        private void GridParameterCellClick(object sender, DataGridViewCellEventArgs e)
        {
            //クリック無しで抜ける
            if (e.RowIndex == -1) { return; }
            else
            {
                DataGridViewCell currentCell = GridParameter[e.ColumnIndex, e.RowIndex];
                if (currentCell is DataGridViewComboBoxCell && currentCell.ReadOnly)
                {
                    return;
                }
                if (GridParameter.Columns[e.ColumnIndex].Name == "ClmValue" && GridParameter[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell)
                {
                    //編集中にセットします
                    //編集用コントロールを自分でインスタンスを取再度ってドロップダウンさせます。
                    GridParameter.BeginEdit(true);
                    DataGridViewComboBoxEditingControl control = GridParameter.EditingControl as DataGridViewComboBoxEditingControl;
                    control.DroppedDown = true;
                }
            }
        }

        private void CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (((DataGridView)sender).CurrentCellAddress.X != 1) 
            {
                return;
            }

            var activeCell = GridParameter[((DataGridView)sender).CurrentCellAddress.X, ((DataGridView)sender).CurrentCellAddress.Y];
            if (sender is DataGridView && activeCell.Value != null && ((IDataElement)GridParameter.Rows[e.RowIndex].Tag).Identifier.Equals("FtpAccount_t_Password"))
            {
                activeCell.Value = new String('●', activeCell.Value.ToString().Trim('\'').Length);
            }
        }

        //TreeView　ＤＯＷＮ
        private void CategoryTreeNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeClickButton = e.Button;
        }

        private void CategoryTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            if (treeClickButton == MouseButtons.Left)
            {
                for (int i = 0; i < GridParameter.Rows.Count; i++)
                {
                    if (e.Node.FullPath.Equals(GridParameter[3, i].Value))
                    {
                        GridParameter.Rows[i].Visible = true;
                    }
                    else
                    {
                        GridParameter.Rows[i].Visible = false;

                    }
                }
                ChangeGridCellEnabled();
            }
            
            //TreeView内で移動したら前回クリックしたノードに当たり判定（IsSelected）は残っているが、W体に色付けを消去
            if (previousSelectedNode != null)
            {
                previousSelectedNode.BackColor = this.CategoryTree.BackColor;
                previousSelectedNode.ForeColor = this.CategoryTree.ForeColor;
            }
        }


        private void GridParameterCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            #region チェック対象フィルリング
            var connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);
            if (connector == null || connector.HostParameterSet == null)
            {
                return;
            }
            if (flgReload == false && e.ColumnIndex == 1)
            {
                if (flagValid)
                {
                    return;
                }
                
                DataGridViewCell cell = GridParameter[e.ColumnIndex, e.RowIndex];
                if (!cell.Visible || cell.ReadOnly || GridParameter[3, e.RowIndex].Value == null)
                {
                    return;
                }

                if (cell.EditType != typeof(DataGridViewTextBoxEditingControl))
                {
                    return;
                }

                if (e.FormattedValue == null && String.IsNullOrEmpty(GridParameter[4, e.RowIndex].Value.ToString()))
                {
                    return;
                }

                flagValid = true;
                cell.ErrorText = String.Empty;
                string checkDigit = e.FormattedValue.ToString();
                string formatedDigit = String.Empty;
                Int64 min = Convert.ToInt64(GridParameter[5, e.RowIndex]?.Value);
                Int64 max = Convert.ToInt64(GridParameter[6, e.RowIndex]?.Value);
                IDataElement2 el = (IDataElement2)GridParameter.Rows[e.RowIndex].Tag;

                if (connectChannelDictionary.ContainsKey(el.Identifier))
                {
                    connectChannelDictionary[el.Identifier] = checkDigit;
                }

                #endregion
                if (String.IsNullOrEmpty(e.FormattedValue.ToString()))
                {
                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_VALUE;
                    return;
                }

                //半角数値判定
                if (el.BaseType != "STRING")
                {
                    for (int i = 0; i < checkDigit.Length; i++)
                    {
                        Int64 outDigit = 0;
                        //数値判定
                        if (Int64.TryParse(checkDigit.Substring(i, 1), out outDigit) || (i == 0 && checkDigit.Substring(0, 1) == "-"))
                        {
                            formatedDigit = formatedDigit.Insert(i, checkDigit.Substring(i, 1));
                            continue;
                        }
                        else
                        {
                            double outDouble = 0;
                            if (Double.TryParse(checkDigit, out outDouble))
                            {
                                cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NUMBER_SEISU;
                                return;
                            }
                            cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NUMBER_HANKAKU;
                            return;
                        }
                    }
                    checkDigit = formatedDigit;
                }

                if (GridParameter[5, e.RowIndex].Value == null && GridParameter[6, e.RowIndex].Value == null)
                {
                    if (el.HasBaseType)
                    {
                        if (el.BaseType.Equals("UDINT"))
                        {
                            if (el.Identifier.Equals("FtpSetting_t_FtpDisconnectTime"))
                            {
                                min = 300;
                                max = 4294967295;
                                if (CheckValueRange(checkDigit, min, max, e.RowIndex))
                                {
                                    return;
                                }

                            }
                        }
                        else if (el.BaseType.Equals("STRING"))
                        {
                            ////////////////////////[S]IPアドレス・サブネットマスク範囲チェックの処理追加
                            //IPアドレスの桁チェック
                            if (el.Identifier.Equals("eth1_NetworkSettings_t_eth1_IPAddress"))
                            {
                                IPAddress ipTemp;
                                if (!IPAddress.TryParse(checkDigit, out ipTemp) || checkDigit.Split('.').Length - 1 != 3)
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                    return;
                                }
                                else if (IPtoID(ipTemp) == IPtoID(IPAddress.Parse("0.0.0.0")) || !((IPtoID(ipTemp) <= IPtoID(IPAddress.Parse("126.255.255.255")) ||
                                                                                            IPtoID(ipTemp) >= IPtoID(IPAddress.Parse("128.0.0.0"))) && IPtoID(ipTemp) <= IPtoID(IPAddress.Parse("223.255.255.255"))))
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_OUTRANGE;
                                    return;
                                }
                                else
                                {
                                    IPAddress subnetMask;
                                    if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_SubnetMask"], out subnetMask) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_SubnetMask"].Split('.').Length - 1 == 3)
                                    {
                                        DataGridViewCell cell2 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_SubnetMask")];
                                        //ＩＰアドレス又はサブネットマスク
                                        if ((IPtoID(ipTemp) & ~IPtoID(subnetMask)) == 0)
                                        {
                                            cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS;
                                        }
                                        //サブネットマスク
                                        else if ((IPtoID(ipTemp) | IPtoID(subnetMask)) == IPtoID(IPAddress.Parse("255.255.255.255")))
                                        {
                                            cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS;
                                        }
                                        else
                                        {
                                            cell2.ErrorText = ClearErrorText(cell2.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS);
                                        }

                                        IPAddress ipTemp2;
                                        IPAddress gateway;
                                        if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_IPAddress"], out ipTemp2) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_IPAddress"].Split('.').Length - 1 == 3)
                                        {
                                            DataGridViewCell cell3 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_IPAddress")];
                                            //LAN2ﾈｯﾄﾜｰｸｱﾄﾞﾚｽとの同一チェック
                                            if (IPtoID(ipTemp) == IPtoID(ipTemp2))
                                            {
                                                cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADDRESS_SAME;
                                            }
                                            else
                                            {
                                                cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_IPADDRESS_SAME);
                                            }

                                            IPAddress subnetMask2;
                                            if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_SubnetMask"], out subnetMask2) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_SubnetMask"].Split('.').Length - 1 == 3)
                                            {
                                                DataGridViewCell cell4 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_SubnetMask")];
                                                //ＬＡＮアドレス同一チェック
                                                if ((IPtoID(ipTemp) & IPtoID(subnetMask)) == (IPtoID(ipTemp2) & IPtoID(subnetMask2)))
                                                {
                                                    cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                                    cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                                    cell4.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                                }
                                                else
                                                {
                                                    cell2.ErrorText = ClearErrorText(cell2.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                                    cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                                    cell4.ErrorText = ClearErrorText(cell4.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                                }
                                            }
                                        }

                                        //LAN1ﾃﾞﾌｫﾙﾄｹﾞｰﾄｳｪｲのネットワークアドレス比較
                                        if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_DefaultGateway"], out gateway) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_DefaultGateway"].Split('.').Length - 1 == 3)
                                        {
                                            DataGridViewCell cell3 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_DefaultGateway")];
                                            if ((IPtoID(ipTemp) & IPtoID(subnetMask)) != (IPtoID(gateway) & IPtoID(subnetMask)) && IPtoID(gateway) != 0)
                                            {
                                                cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME;
                                                cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME;
                                            }
                                            else
                                            {
                                                cell2.ErrorText = ClearErrorText(cell2.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME);
                                                cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME);

                                            }
                                        }
                                    }

                                }
                            }
                            //サブネットマスク桁チェック
                            if (el.Identifier.Equals("eth1_NetworkSettings_t_eth1_SubnetMask"))
                            {
                                IPAddress ipTemp3;
                                if (!IPAddress.TryParse(checkDigit, out ipTemp3) || !CheckMask(checkDigit) || checkDigit.Split('.').Length - 1 != 3)
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                    return;
                                }
                                IPAddress ipTemp4;
                                if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_IPAddress"], out ipTemp4) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_IPAddress"].Split('.').Length - 1 == 3)
                                {
                                    DataGridViewCell cell2 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_IPAddress")];
                                    //ＩＰアドレス又はサブネットマスク
                                    if ((IPtoID(ipTemp4) & ~IPtoID(ipTemp3)) == 0)
                                    {
                                        cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS;
                                    }
                                    else if ((IPtoID(ipTemp4) | IPtoID(ipTemp3)) == IPtoID(IPAddress.Parse("255.255.255.255")))
                                    {
                                        cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS;
                                    }
                                    else
                                    {
                                        cell2.ErrorText = ClearErrorText(cell2.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS);
                                    }

                                    IPAddress ipTemp5;
                                    IPAddress subnetMask2;
                                    if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_IPAddress"], out ipTemp5) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_IPAddress"].Split('.').Length - 1 == 3)
                                    {
                                        DataGridViewCell cell3 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_IPAddress")];
                                        //LAN2ﾈｯﾄﾜｰｸｱﾄﾞﾚｽとの同一チェック
                                        if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_SubnetMask"], out subnetMask2) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_SubnetMask"].Split('.').Length - 1 == 3)
                                        {
                                            DataGridViewCell cell4 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_SubnetMask")];
                                            //LANアドレス同一チェック
                                            if ((IPtoID(ipTemp4) & IPtoID(ipTemp3)) == (IPtoID(ipTemp5) & IPtoID(subnetMask2)))
                                            {
                                                cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                                cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                                cell4.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                            }
                                            else
                                            {
                                                cell2.ErrorText = ClearErrorText(cell2.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                                cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                                cell4.ErrorText = ClearErrorText(cell4.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                            }
                                        }
                                    }

                                    //LAN1ﾃﾞﾌｫﾙﾄｹﾞｰﾄｳｪｲのネットワークアドレス比較
                                    IPAddress gateway;
                                    if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_DefaultGateway"], out gateway) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_DefaultGateway"].Split('.').Length - 1 == 3)
                                    {
                                        DataGridViewCell cell3 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_DefaultGateway")];
                                        if ((IPtoID(ipTemp4) & IPtoID(ipTemp3)) != (IPtoID(gateway) & IPtoID(ipTemp3)) && IPtoID(gateway) != 0)
                                        {
                                            cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME;
                                            cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME;
                                        }
                                        else
                                        {
                                            cell2.ErrorText = ClearErrorText(cell2.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME);
                                            cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME);

                                        }
                                    }
                                }
                            }
                            //LAN1ﾃﾞﾌｫﾙﾄｹﾞｰﾄｳｪｲ桁チェック
                            if (el.Identifier.Equals("eth1_NetworkSettings_t_eth1_DefaultGateway"))
                            {
                                IPAddress gateway;
                                if (!IPAddress.TryParse(checkDigit, out gateway) || checkDigit.Split('.').Length - 1 != 3)
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                    return;
                                }

                                IPAddress ipTemp5;
                                IPAddress subnetMask2;
                                if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_IPAddress"], out ipTemp5) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_IPAddress"].Split('.').Length - 1 == 3)
                                {
                                    DataGridViewCell cell3 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_IPAddress")];
                                    if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_SubnetMask"], out subnetMask2) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_IPAddress"].Split('.').Length - 1 == 3)
                                    {
                                        DataGridViewCell cell4 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_SubnetMask")];
                                        if ((IPtoID(ipTemp5) & IPtoID(subnetMask2)) != (IPtoID(gateway) & IPtoID(subnetMask2)) && IPtoID(gateway) != 0)
                                        {
                                            cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME;
                                            cell4.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME;
                                        }
                                        else
                                        {
                                            cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME);
                                            cell4.ErrorText = ClearErrorText(cell4.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN1NETWORK_NOSAME);
                                        }
                                    }
                                }
                            }
                            //LAN2ＩＰ桁チェック
                            if (el.Identifier.Equals("eth2_NetworkSettings_t_eth2_IPAddress"))
                            {
                                IPAddress ipTemp5;
                                if (!IPAddress.TryParse(checkDigit, out ipTemp5) || checkDigit.Split('.').Length - 1 != 3)
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                    return;
                                }

                                if (IPtoID(ipTemp5) == IPtoID(IPAddress.Parse("0.0.0.0")) || (IPtoID(ipTemp5) > IPtoID(IPAddress.Parse("126.255.255.255")) && IPtoID(ipTemp5) < IPtoID(IPAddress.Parse("128.0.0.0"))) || IPtoID(ipTemp5) > IPtoID(IPAddress.Parse("223.255.255.255")))
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_OUTRANGE;
                                    return;
                                }

                                IPAddress subnetMask2;
                                if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_SubnetMask"], out subnetMask2) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_SubnetMask"].Split('.').Length - 1 == 3)
                                {
                                    DataGridViewCell cell3 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_SubnetMask")];
                                    //ＩＰアドレス又はサブネットマスク
                                    if ((IPtoID(ipTemp5) & ~IPtoID(subnetMask2)) == 0)
                                    {
                                        cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS;
                                    }
                                    else if ((IPtoID(ipTemp5) | IPtoID(subnetMask2)) == IPtoID(IPAddress.Parse("255.255.255.255")))
                                    {
                                        cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS;
                                    }
                                    else
                                    {
                                        cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS);
                                    }

                                    IPAddress ipTemp4;
                                    IPAddress subnetMask1;
                                    if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_IPAddress"], out ipTemp4) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_IPAddress"].Split('.').Length - 1 == 3)
                                    {
                                        DataGridViewCell cell2 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_IPAddress")];
                                        //LAN1ﾈｯﾄﾜｰｸｱﾄﾞﾚｽとの同一チェック
                                        if (IPtoID(ipTemp4) == IPtoID(ipTemp5))
                                        {
                                            cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADDRESS_SAME;
                                        }
                                        else
                                        {
                                            cell2.ErrorText = ClearErrorText(cell2.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_IPADDRESS_SAME);
                                        }

                                        if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_SubnetMask"], out subnetMask1) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_SubnetMask"].Split('.').Length - 1 == 3)
                                        {
                                            DataGridViewCell cell4 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_SubnetMask")];
                                            //LANアドレス同一チェック
                                            if ((IPtoID(ipTemp4) & IPtoID(subnetMask1)) == (IPtoID(ipTemp5) & IPtoID(subnetMask2)))
                                            {
                                                cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                                cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                                cell4.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                            }
                                            else
                                            {
                                                cell2.ErrorText = ClearErrorText(cell2.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                                cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                                cell4.ErrorText = ClearErrorText(cell4.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);

                                            }
                                        }
                                    }

                                    //LAN2ﾃﾞﾌｫﾙﾄｹﾞｰﾄｳｪｲのネットワークアドレス比較
                                    IPAddress gateway;
                                    if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_DefaultGateway"], out gateway) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_DefaultGateway"].Split('.').Length - 1 == 3)
                                    {
                                        DataGridViewCell cell4 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_DefaultGateway")];
                                        if ((IPtoID(ipTemp5) & IPtoID(subnetMask2)) != (IPtoID(gateway) & IPtoID(subnetMask2)) && IPtoID(gateway) != 0)
                                        {
                                            cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME;
                                            cell4.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME;
                                        }
                                        else
                                        {
                                            cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME);
                                            cell4.ErrorText = ClearErrorText(cell4.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME);
                                        }
                                    }

                                }
                            }
                            //LAN2サブネットマスク桁チェック
                            if (el.Identifier.Equals("eth2_NetworkSettings_t_eth2_SubnetMask"))
                            {
                                IPAddress ipTemp4;
                                if (!IPAddress.TryParse(checkDigit, out ipTemp4) || !CheckMask(checkDigit) || checkDigit.Split('.').Length - 1 != 3)
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                    return;
                                }
                                IPAddress ipTemp5;
                                if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_IPAddress"], out ipTemp5) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_IPAddress"].Split('.').Length - 1 == 3)
                                {
                                    DataGridViewCell cell3 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_IPAddress")];
                                    //ＩＰアドレス又はサブネットマスク
                                    if ((IPtoID(ipTemp5) & ~IPtoID(ipTemp4)) == 0)
                                    {
                                        cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS;
                                    }
                                    else if ((IPtoID(ipTemp5) | IPtoID(ipTemp4)) == IPtoID(IPAddress.Parse("255.255.255.255")))
                                    {
                                        cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS;
                                    }
                                    else
                                    {
                                        cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORK_ADRESS);
                                    }

                                    IPAddress ipTemp3;
                                    IPAddress subnetMask1;
                                    if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_IPAddress"], out ipTemp3) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_IPAddress"].Split('.').Length - 1 == 3)
                                    {
                                        DataGridViewCell cell2 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_IPAddress")];
                                        //LAN1ﾈｯﾄﾜｰｸｱﾄﾞﾚｽとの同一チェック
                                        if (IPAddress.TryParse(connectChannelDictionary["eth1_NetworkSettings_t_eth1_SubnetMask"], out subnetMask1) && connectChannelDictionary["eth1_NetworkSettings_t_eth1_SubnetMask"].Split('.').Length - 1 == 3)
                                        {
                                            DataGridViewCell cell4 = GridParameter[1, FindRowIndexForIdentifier("eth1_NetworkSettings_t_eth1_SubnetMask")];
                                            //LANアドレス同一チェック
                                            if ((IPtoID(ipTemp3) & IPtoID(subnetMask1)) == (IPtoID(ipTemp5) & IPtoID(ipTemp4)))
                                            {
                                                cell2.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                                cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                                cell4.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME;
                                            }
                                            else
                                            {
                                                cell2.ErrorText = ClearErrorText(cell2.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                                cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                                cell4.ErrorText = ClearErrorText(cell4.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME);
                                            }
                                        }
                                    }

                                    IPAddress gateway;
                                    //LAN2ﾃﾞﾌｫﾙﾄｹﾞｰﾄｳｪｲのネットワークアドレス比較
                                    if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_DefaultGateway"], out gateway) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_DefaultGateway"].Split('.').Length - 1 == 3)
                                    {
                                        DataGridViewCell cell4 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_DefaultGateway")];
                                        if ((IPtoID(ipTemp5) & IPtoID(ipTemp4)) != (IPtoID(gateway) & IPtoID(ipTemp4)) && IPtoID(gateway) != 0)
                                        {
                                            cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME;
                                            cell4.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME;
                                        }
                                        else
                                        {
                                            cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME);
                                            cell4.ErrorText = ClearErrorText(cell4.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME);
                                        }
                                    }
                                }
                            }
                            //LAN2ﾃﾞﾌｫﾙﾄｹﾞｰﾄｳｪｲ桁チェック
                            if (el.Identifier.Equals("eth2_NetworkSettings_t_eth2_DefaultGateway"))
                            {
                                IPAddress gateway;
                                if (!IPAddress.TryParse(checkDigit, out gateway) || checkDigit.Split('.').Length - 1 != 3)
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                    return;
                                }

                                IPAddress ipTemp5;
                                IPAddress subnetMask2;
                                if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_IPAddress"], out ipTemp5) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_IPAddress"].Split('.').Length - 1 == 3)
                                {
                                    DataGridViewCell cell3 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_IPAddress")];
                                    if (IPAddress.TryParse(connectChannelDictionary["eth2_NetworkSettings_t_eth2_SubnetMask"], out subnetMask2) && connectChannelDictionary["eth2_NetworkSettings_t_eth2_SubnetMask"].Split('.').Length - 1 == 3)
                                    {
                                        DataGridViewCell cell4 = GridParameter[1, FindRowIndexForIdentifier("eth2_NetworkSettings_t_eth2_SubnetMask")];
                                        if ((IPtoID(ipTemp5) & IPtoID(subnetMask2)) != (IPtoID(gateway) & IPtoID(subnetMask2)) && IPtoID(gateway) != 0)
                                        {
                                            cell3.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME;
                                            cell4.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME;
                                        }
                                        else
                                        {
                                            cell3.ErrorText = ClearErrorText(cell3.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME);
                                            cell4.ErrorText = ClearErrorText(cell4.ErrorText, ObjectsResources.MESSAGE_ERROR_INPUT_LAN2NETWORK_NOSAME);
                                        }
                                    }
                                }
                            }
                            ////////////////////////[E]IPアドレス・サブネットマスク範囲チェックの処理追加
                            ////////////////////////[S]FTPアカウント範囲チェック
                            if (el.Identifier.Equals("FtpAccount_t_UserName"))
                            {
                                if (!Regex.IsMatch(checkDigit, @"^[a-zA-Z0-9_]{4,32}$") || checkDigit.Equals("root"))
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_USERNAME;
                                    return;
                                }
                            }
                            if (el.Identifier.Equals("FtpAccount_t_Password"))
                            {
                                if (!Regex.IsMatch(checkDigit, "^(?:(?=.*[A-Z])(?=.*[a-z])(?=.*[0-9])|(?=.*[A-Z])(?=.*[a-z])(?=.*[^A-Za-z0-9])|(?=.*[A-Z])(?=.*[0-9])(?=.*[^A-Za-z0-9])|(?=.*[a-z])(?=.*[0-9])(?=.*[^A-Za-z0-9]))[a-zA-Z0-9 !#$%&()*+-./:;<=>?@\\[\\]^_{|}~]{8,32}$"))
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_PASSWORD;
                                    return;
                                }
                            }
                            ////////////////////////[E]FTPアカウント範囲チェック
                        }
                    }
                }
                else
                {
                    if (CheckValueRange(checkDigit, min, max, e.RowIndex))
                    {
                        return;
                    }
                }

                DataGridViewCellEventArgs valueChangedArgs = new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex);
                GridParameterCellValueChanged(sender, valueChangedArgs);
            }
        }

        private bool CheckValueRange(string checkDigit, Int64 min, Int64 max, int rowIndex)
        {
            DataGridViewCell cell = GridParameter[1, rowIndex];
            Int64 parsedDigit;
            if (!(checkDigit.Length <= 18 && Int64.TryParse(checkDigit, out parsedDigit) && (min <= parsedDigit) && max >= parsedDigit))
            {
                cell.ErrorText = String.Format(ObjectsResources.MESSAGE_ERROR_INPUT_NUMBER_RANGE, min.ToString(), max.ToString());
                return true;
            }
            else
            {
                cell.ErrorText = String.Empty;
                return false;
            }
        }

        //IPアドレスオブジェクトを数値に変換
        private UInt32 IPtoID(IPAddress iPAddress)
        {
            byte[] bytes = iPAddress.GetAddressBytes();
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return BitConverter.ToUInt32(bytes, 0);
        }

        private void CategoryTreeValidating(object sender, CancelEventArgs e)
        {
            #region チェック対象フィルリング

            if (CategoryTree.SelectedNode != null)
            {
                CategoryTree.SelectedNode.BackColor = SystemColors.Highlight;
                CategoryTree.SelectedNode.ForeColor = Color.White;
                previousSelectedNode = CategoryTree.SelectedNode;
            }
            #endregion
        }
        #region UpdateConnectorValue
        private void UpdateConnectorValue(object key, object val, DataGridViewCell editingCell)
        {
            if (editingCell.EditType == typeof(DataGridViewComboBoxEditingControl))
            {
                //コンボボックス変更を反映、EditorEnableを正しく維持するために応急処理
                ChangeGridCellEnabled();
            }

            this.CheckTextBoxCell();

            string checkCategory = String.Empty;
            string checkParam = String.Empty;
            if (this.IsErrorText(this.CategoryTree.SelectedNode.Text, out checkCategory, out checkParam))
            {
                WarningPanal.Visible = true;
            }
            else
            {
                WarningPanal.Visible = false;
            }

            _3S.ElreVia.DeviceObject.IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, true);
            if (connector == null)
            {
                Engine.MessageService.Error(ObjectsResources.MESSAGE_ERROR_PLCPARAMETER_SAVE);
                return;
            }

            string valKey = Convert.ToString(key);
            IDataElement element = FindElementForIdentifier(connector.HostParameterSet, valKey);
            bool flgSameNetSetting = true;
            if (valKey.Equals("eth1_NetworkSettings_t_eth1_IPAddress")
                || valKey.Equals("eth1_NetworkSettings_t_eth1_SubnetMask")
                || valKey.Equals("eth1_NetworkSettings_t_eth1_DefaultGateway")
                || valKey.Equals("eth2_NetworkSettings_t_eth2_IPAddress")
                || valKey.Equals("eth2_NetworkSettings_t_eth2_SubnetMask")
                || valKey.Equals("eth2_NetworkSettings_t_eth2_DefaultGateway")
                || valKey.Equals("NetworkSettings_t_ReflectionOfNetworkSettings"))
            {
                flgSameNetSetting = this.ChickIsSave();
            }
            bool flgSameFtpSetting = true;
            if (valKey.Equals("FtpSetting_t_FtpEnable")
                || valKey.Equals("FtpSetting_t_FtpDisconnectTime")
                || valKey.Equals("FtpAccount_t_UserName")
                || valKey.Equals("FtpAccount_t_Password")
                || valKey.Equals("SslTls_t_UseSslTls")
                || valKey.Equals("SslTls_t_Password"))
            {
                flgSameFtpSetting = this.ChickIsSave();
            }

            if (this.IsErrorText(valKey))
            {
            }
            else
            {
                //文字の場合は逆変換
                if (element != null && flgSameNetSetting&& flgSameFtpSetting)
                {
                    if (element.BaseType.Equals("STRING") 
                        && !((IDataElement)previousSelectedNode.Tag).Identifier.Equals("2300000001")
                        && !((IDataElement)previousSelectedNode.Tag).Identifier.Equals("2300000002"))
                    {
                        string val2 = String.Format("'{0}'", connectChannelDictionary[valKey]);
                        element.Value = val2;
                      
                    }
                    //PI
                    else if (((IDataElement)previousSelectedNode.Tag).Identifier.Equals("2300000001"))
                    {
                        SaveCurrentPageParameterValue(connector);
                    }
                    else if (((IDataElement)previousSelectedNode.Tag).Identifier.Equals("2300000002"))
                    {
                        SaveCurrentPageParameterValue(connector);
                    }
                    else
                    {
                        element.Value = connectChannelDictionary[valKey];
                    }
                }
            }
        }

        private void SaveCurrentPageParameterValue(IConnector connector)
        {
            foreach (DataGridViewRow dr in GridParameter.Rows)
            {
                if (dr.Visible == true)
                {
                    IDataElement element = FindElementForIdentifier(connector.HostParameterSet, ((IDataElement)dr.Tag).Identifier);
                    if (element.BaseType.Equals("STRING"))
                    {
                        element.Value = String.Format("'{0}'", connectChannelDictionary[element.Identifier]);
                    }
                    else
                    {
                        element.Value = connectChannelDictionary[element.Identifier];
                    }
                }
            }
        }
        #endregion

        #region ErrorText関連
        private bool ChickIsSave()
        {
            foreach (DataGridViewRow dgvRow in GridParameter.Rows)
            {
                if (dgvRow.Visible == true)
                {
                    if (!String.IsNullOrEmpty(dgvRow.Cells[1].ErrorText))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        //エラーテキスト空文字化
        private string ClearErrorText(string cellErrorText, string errorText)
        {
            if (cellErrorText.Equals(errorText))
            {
                return String.Empty;
            }
            return cellErrorText;
        }
        //指定したキーに対してのエラーテキストの有無で判定
        private bool IsErrorText(string paramkey)
        {
            int rowindex = FindRowIndexForIdentifier(paramkey);

            if (rowindex != -1 && !String.IsNullOrEmpty(GridParameter.Rows[rowindex].Cells[1].ErrorText))
            {
                return true;
            }
            return false;
        }
        private bool IsErrorText(string ch, out string cat, out string param)
        {
            foreach (DataGridViewRow dgvRow in GridParameter.Rows)
            {
                if (!String.IsNullOrEmpty(dgvRow.Cells[1].ErrorText))
                {
                    cat = FindNodeAtFullPath(dgvRow.Cells[3].Value.ToString(), CategoryTree.Nodes).Text;
                    param = dgvRow.Cells[0].Value.ToString();
                    return true;
                }
            }
            cat = String.Empty;
            param = String.Empty;
            return false;
        }
        #endregion
        #region チェックメソッド
        /// <summary>
        /// サブネットマスク形式チェック
        /// </summary>
        private bool CheckMask(string mask)
        {
            string[] octets = mask.Split('.');
            if (octets.Length != 4)
            {
                return false;
            }

            bool find0 = false;
            for (int i = 0; i < octets.Length; i++)
            {
                int value;
                if (!int.TryParse(octets[i], out value))
                {
                    return false;
                }
                if (value < 0 || value > 255)
                {
                    return false;
                }
                if (find0)
                {
                    if (value != 0)
                    {
                        return false;
                    }
                }
                else
                {
                    for (int bit = 7; bit >= 0; bit--)
                    {
                        if (((value >> bit) & 1) == 0)
                        {
                            find0 = true;
                        }
                        else
                        {
                            if (find0)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        //onloadの時にエラーテキストがvalidateで発生
        private void CheckTextBoxCell()
        {
            for (int row = 1; row < this.GridParameter.RowCount; row++)
            {

                DataGridViewTextBoxCell cell = GridParameter[1, row] as DataGridViewTextBoxCell;
                if ((cell != null) && (GridParameter.Rows[row].Visible == true) && (GridParameter.Rows[row].ReadOnly == false) && !cell.IsInEditMode)
                {
                    Int64 min = Convert.ToInt64(GridParameter[5, row]?.Value);
                    Int64 max = Convert.ToInt64(GridParameter[6, row]?.Value);
                    IDataElement2 el = (IDataElement2)GridParameter.Rows[row].Tag;
                    if (String.IsNullOrEmpty(cell.EditedFormattedValue.ToString()))
                    {
                        cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_VALUE;
                        continue;
                    }
                    string checkDigit1 = cell.EditedFormattedValue.ToString();
                    string formatedDigit = String.Empty;
                    bool invalidDigit = false;

                    //半角数値判定
                    if (el.BaseType != "STRING")
                    {
                        for (int i = 0; i < checkDigit1.Length; i++)
                        {
                            Int64 outDigit = 0;
                            //数値判定
                            if (Int64.TryParse(checkDigit1.Substring(i, 1), out outDigit) || (i == 0 && checkDigit1.Substring(0, 1) == "-"))
                            {
                                formatedDigit = formatedDigit.Insert(i, checkDigit1.Substring(i, 1));
                                continue;
                            }
                            else
                            {
                                double outDouble = 0;
                                if (Double.TryParse(checkDigit1, out outDouble))
                                {
                                    cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NUMBER_SEISU;
                                    invalidDigit = true;
                                    break;
                                }
                                cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_NUMBER_HANKAKU;
                                invalidDigit = true;
                                break;
                            }
                        }
                        if (invalidDigit)
                        {
                            continue;
                        }
                        checkDigit1 = formatedDigit;
                    }

                    if (GridParameter[5, row].Value == null && GridParameter[6, row].Value == null)
                    {
                        if (el.HasBaseType)
                        {
                            if (el.BaseType.Equals("UDINT"))
                            {
                                if (el.Identifier.Equals("FtpSetting_t_FtpDisconnectTime"))
                                {
                                    min = 300;
                                    max = 4294967295;
                                    if (CheckValueRange(checkDigit1, min, max, row))
                                    {
                                        continue;
                                    }

                                }
                            }
                            else if (el.BaseType.Equals("STRING"))
                            {
                                ////////////////////////[S]IPアドレス・サブネットマスク範囲チェックの処理追加
                                //IPアドレスの桁チェック
                                if (el.Identifier.Equals("eth1_NetworkSettings_t_eth1_IPAddress"))
                                {
                                    IPAddress ipTemp;
                                    if (!IPAddress.TryParse(checkDigit1, out ipTemp) || checkDigit1.Split('.').Length - 1 != 3)
                                    {
                                        cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                        continue;
                                    }
                                    else if (IPtoID(ipTemp) == IPtoID(IPAddress.Parse("0.0.0.0")) || !((IPtoID(ipTemp) <= IPtoID(IPAddress.Parse("126.255.255.255")) ||
                                                                                                IPtoID(ipTemp) >= IPtoID(IPAddress.Parse("128.0.0.0"))) && IPtoID(ipTemp) <= IPtoID(IPAddress.Parse("223.255.255.255"))))
                                    {
                                        cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_OUTRANGE;
                                        continue;
                                    }
                                }
                                //サブネットマスク桁チェック
                                if (el.Identifier.Equals("eth1_NetworkSettings_t_eth1_SubnetMask"))
                                {
                                    IPAddress ipTemp;
                                    if (!IPAddress.TryParse(checkDigit1, out ipTemp) || !CheckMask(checkDigit1) || checkDigit1.Split('.').Length - 1 != 3)
                                    {
                                        cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                        continue;
                                    }
                                }
                                //LAN1ﾃﾞﾌｫﾙﾄｹﾞｰﾄｳｪｲ桁チェック
                                if (el.Identifier.Equals("eth1_NetworkSettings_t_eth1_DefaultGateway"))
                                {
                                    IPAddress gateway;
                                    if (!IPAddress.TryParse(checkDigit1, out gateway) || checkDigit1.Split('.').Length - 1 != 3)
                                    {
                                        cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                        continue;
                                    }
                                }
                                //LAN2ＩＰ桁チェック
                                if (el.Identifier.Equals("eth2_NetworkSettings_t_eth2_IPAddress"))
                                {
                                    IPAddress ipTemp;
                                    if (!IPAddress.TryParse(checkDigit1, out ipTemp) || checkDigit1.Split('.').Length - 1 != 3)
                                    {
                                        cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                        continue;
                                    }
                                    if (IPtoID(ipTemp) == IPtoID(IPAddress.Parse("0.0.0.0")) || (IPtoID(ipTemp) > IPtoID(IPAddress.Parse("126.255.255.255")) && IPtoID(ipTemp) < IPtoID(IPAddress.Parse("128.0.0.0"))) || IPtoID(ipTemp) > IPtoID(IPAddress.Parse("223.255.255.255")))
                                    {
                                        cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_OUTRANGE;
                                        continue;
                                    }
                                }
                                //LAN2サブネットマスク桁チェック
                                if (el.Identifier.Equals("eth2_NetworkSettings_t_eth2_SubnetMask"))
                                {
                                    IPAddress ipTemp;
                                    if (!IPAddress.TryParse(checkDigit1, out ipTemp) || !CheckMask(checkDigit1) || checkDigit1.Split('.').Length - 1 != 3)
                                    {
                                        cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                        continue;
                                    }
                                }
                                //LAN2ﾃﾞﾌｫﾙﾄｹﾞｰﾄｳｪｲ桁チェック
                                if (el.Identifier.Equals("eth2_NetworkSettings_t_eth2_DefaultGateway"))
                                {
                                    IPAddress gateway;
                                    if (!IPAddress.TryParse(checkDigit1, out gateway) || checkDigit1.Split('.').Length - 1 != 3)
                                    {
                                        cell.ErrorText = ObjectsResources.MESSAGE_ERROR_INPUT_IPADRESS_INCORRECT;
                                        continue;
                                    }
                                }
                                ////////////////////////[E]IPアドレス・サブネットマスク範囲チェックの処理追加
                            }
                        }
                    }
                    else
                    {
                        if (CheckValueRange(checkDigit1, min, max, row))
                        {
                            continue;
                        }
                    }
                }
                else if ((cell != null) && GridParameter.Rows[row].Visible == true && GridParameter.Rows[row].ReadOnly == true && !cell.IsInEditMode && !cell.ErrorText.Equals(String.Empty))
                {
                    cell.ErrorText = String.Empty;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PLCParameterPage));
            this.LabelParameterSettings = new System.Windows.Forms.Label();
            this.ButtonExpand = new System.Windows.Forms.Button();
            this.GridParameter = new System.Windows.Forms.DataGridView();
            this.CategoryTree = new System.Windows.Forms.TreeView();
            this.LabelCategory = new System.Windows.Forms.Label();
            this.LabelParameterHeader = new System.Windows.Forms.Label();
            this.LabelValueHeader = new System.Windows.Forms.Label();
            this.TLPAnalogPulseIOPage = new System.Windows.Forms.TableLayoutPanel();
            this.WarningPanal = new System.Windows.Forms.Panel();
            this.WarningLable = new System.Windows.Forms.Label();
            this.WarningPictureBox = new System.Windows.Forms.PictureBox();
            this.ButtonCollapse = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.GridParameter)).BeginInit();
            this.TLPAnalogPulseIOPage.SuspendLayout();
            this.WarningPanal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelParameterSettings
            // 
            resources.ApplyResources(this.LabelParameterSettings, "LabelParameterSettings");
            this.LabelParameterSettings.Name = "LabelParameterSettings";
            // 
            // ButtonExpand
            // 
            resources.ApplyResources(this.ButtonExpand, "ButtonExpand");
            this.ButtonExpand.Name = "ButtonExpand";
            this.ButtonExpand.UseVisualStyleBackColor = true;
            this.ButtonExpand.Click += new System.EventHandler(this.ButtonExpandClick);
            // 
            // GridParameter
            // 
            this.GridParameter.AllowUserToAddRows = false;
            this.GridParameter.AllowUserToDeleteRows = false;
            this.GridParameter.AllowUserToResizeRows = false;
            this.GridParameter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.TLPAnalogPulseIOPage.SetColumnSpan(this.GridParameter, 2);
            resources.ApplyResources(this.GridParameter, "GridParameter");
            this.GridParameter.Name = "GridParameter";
            this.GridParameter.RowHeadersVisible = false;
            this.TLPAnalogPulseIOPage.SetRowSpan(this.GridParameter, 2);
            this.GridParameter.RowTemplate.Height = 21;
            this.GridParameter.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridParameterCellClick);
            this.GridParameter.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.CellEndEdit);
            this.GridParameter.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.CellEndEdit);
            this.GridParameter.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GridParameterCellValidating);
            this.GridParameter.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridParameterCellValueChanged);
            this.GridParameter.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GridParameter_CellEndEdit);
            this.GridParameter.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.GridParameter_EditingControlShowing);
            // 
            // CategoryTree
            // 
            this.TLPAnalogPulseIOPage.SetColumnSpan(this.CategoryTree, 5);
            resources.ApplyResources(this.CategoryTree, "CategoryTree");
            this.CategoryTree.Name = "CategoryTree";
            this.TLPAnalogPulseIOPage.SetRowSpan(this.CategoryTree, 2);
            this.CategoryTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.CategoryTreeAfterSelect);
            this.CategoryTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.CategoryTreeNodeMouseClick);
            this.CategoryTree.Validating += new System.ComponentModel.CancelEventHandler(this.CategoryTreeValidating);
            // 
            // LabelCategory
            // 
            resources.ApplyResources(this.LabelCategory, "LabelCategory");
            this.LabelCategory.Name = "LabelCategory";
            // 
            // LabelParameterHeader
            // 
            resources.ApplyResources(this.LabelParameterHeader, "LabelParameterHeader");
            this.LabelParameterHeader.Name = "LabelParameterHeader";
            // 
            // LabelValueHeader
            // 
            resources.ApplyResources(this.LabelValueHeader, "LabelValueHeader");
            this.LabelValueHeader.Name = "LabelValueHeader";
            // 
            // TLPAnalogPulseIOPage
            // 
            resources.ApplyResources(this.TLPAnalogPulseIOPage, "TLPAnalogPulseIOPage");
            this.TLPAnalogPulseIOPage.Controls.Add(this.WarningPanal, 6, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.CategoryTree, 0, 1);
            this.TLPAnalogPulseIOPage.Controls.Add(this.LabelCategory, 0, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.LabelValueHeader, 2, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.LabelParameterHeader, 1, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.LabelParameterSettings, 5, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.ButtonCollapse, 4, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.ButtonExpand, 3, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.GridParameter, 5, 1);
            this.TLPAnalogPulseIOPage.Name = "TLPAnalogPulseIOPage";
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
            // ButtonCollapse
            // 
            resources.ApplyResources(this.ButtonCollapse, "ButtonCollapse");
            this.ButtonCollapse.Name = "ButtonCollapse";
            this.ButtonCollapse.UseVisualStyleBackColor = true;
            this.ButtonCollapse.Click += new System.EventHandler(this.ButtonCollapseClick);
            // 
            // PLCParameterPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TLPAnalogPulseIOPage);
            this.Name = "PLCParameterPage";
            this.Load += new System.EventHandler(this.PLCParameterPageLoad);
            ((System.ComponentModel.ISupportInitialize)(this.GridParameter)).EndInit();
            this.TLPAnalogPulseIOPage.ResumeLayout(false);
            this.TLPAnalogPulseIOPage.PerformLayout();
            this.WarningPanal.ResumeLayout(false);
            this.WarningPanal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
