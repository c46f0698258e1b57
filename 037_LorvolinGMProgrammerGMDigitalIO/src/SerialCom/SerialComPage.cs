/*
 * Shows one parameter of a connector as a category tree beside a grid of editable values, and
 * writes edits in the grid back into the connector's data elements. On load, a parameter ID is
 * looked up from the device's type and upper-cased ID. The tree is then built from the elements
 * that have sub-elements, and the grid gets its columns. Selecting a tree node clears the grid and
 * refills it with one combo-box row per accessible enumeration leaf below that node. Picking a
 * value flows through GridParameter_CellValueChanged into UpdateConnectorValue, which checks the
 * interface/duplex pair and copies numeric row values into the elements. The flags flgReload and
 * parameterLoad are raised while the grid is being filled, so value changes made by the code
 * itself are not written back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMDigitalIO.SerialCom
{
    /// <summary>
    /// シリアル通信パラメータ設定画面
    /// </summary>
    public partial class SerialComPage : UserControl, IEditorPage, IPrintableEx
    {

        /// <summary>
        /// IConnectorEditor class member 
        /// </summary>
        IConnectorEditor editor;
        /// <summary>
        /// Shared by every instance of this page. It holds the Name of the root tree node, which
        /// CreateTreeView sets, so the last page to load decides it. Selecting a node with this
        /// Name leaves the grid empty.
        /// </summary>
        static string parameterNodeName = string.Empty;
        /// <summary>
        /// True during SerialComPage_Load and Reload. While it is set,
        /// GridParameter_CellValueChanged writes nothing to the connector.
        /// </summary>
        private bool flgReload;
        /// <summary>
        /// True while rows are cleared and rebuilt in Load, AfterSelect and ButtonCollapse_Click.
        /// This keeps the cell values assigned in CreateGridRow from being treated as user edits.
        /// </summary>
        private bool parameterLoad = false;

        /// <summary>
        /// 前のデータ
        /// </summary>
        List<Dictionary<string, string>> saveChannelList = new List<Dictionary<string, string>>();

        /// <summary>
        /// Records the mouse button of the most recent click on a tree node.
        /// </summary>
        private MouseButtons treeClickButton = MouseButtons.None;
        /// <summary>
        /// The node last painted with highlight colours, kept so its colours can be reset to the
        /// tree's defaults when the highlight moves or the tree collapses.
        /// </summary>
        private TreeNode previousSelectedNode = null;

        public SerialComPage()
        {
            InitializeComponent();
        }

        public static string ParameterNodeName
        {
            get { return parameterNodeName;  }
            set { parameterNodeName = value; } 
        } 


        #region IEditorPage member
        /// <summary>
        /// Looks the device up by (type, upper-cased id) in SLOTDEVICENAMEDICTIONARY. A known
        /// device gives its name plus the unit title resource; any other device gives "Unknown "
        /// plus the page-name resource. SetEditor must have been called first, because editor is
        /// dereferenced at once.
        /// </summary>
        public string PageName
        {
            get
            {
                int deviceType = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false).GetDeviceObject().DeviceIdentification.Type;
                string deviceId = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false).GetDeviceObject().DeviceIdentification.Id.ToUpper();
                // The id is upper-cased before the lookup, so only dictionary keys with upper-case
                // ids can match.
                var key = Tuple.Create(deviceType, deviceId);
                if (key != null && GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY.ContainsKey(key))
                {
                    return GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY[key] + " " + Resources.TEXP_TITLE_PAGE_NAME_UNIT;
                }
                return "Unknown " + Resources.TEXP_TITLE_PAGE_NAME;
            }
        }

        /// <summary>
        /// The page supplies no icon.
        /// </summary>
        public Icon Icon
        {
            get { return null; }
        }

        public Control Control
        {
            get { return this; }
        }
        #endregion
        #region IPrintableEx member
        /// <summary>
        /// Ignores the position and length arguments and returns a new painter built from the
        /// editor and its parameter filter on every call.
        /// </summary>
        IPrintPainterEx IPrintableEx.CreatePrintPainter(long nPosition, int nLength)
        {
            return new SerialComPrintPainter(editor, editor.GetParameterFilter());
        }
        #endregion

        /// <summary>
        /// Uses the same (type, upper-cased id) key as PageName but reads
        /// SLOTDEVICEPARAMETERIDDICTIONARY. The result is 0 when the device is not in the name
        /// dictionary. Containment is checked only against the name dictionary, so any key there
        /// must also be in the ID dictionary, or the indexer throws KeyNotFoundException. The value
        /// is recomputed on every access, including every value change.
        /// </summary>
        public uint PARAMETERID
        {
            get
            {
                uint parameterId = 0;
                int deviceType = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false).GetDeviceObject().DeviceIdentification.Type;
                string deviceId = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false).GetDeviceObject().DeviceIdentification.Id.ToUpper();
                var key = Tuple.Create(deviceType, deviceId);
                if (key != null && GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY.ContainsKey(key))
                {
                    parameterId = GMProgrammerDefine.SLOTDEVICEPARAMETERIDDICTIONARY[key];
                }
                return parameterId;
            }
        }

        #region public method
        /// <summary>
        /// エディターメソッド設定
        /// </summary>
        /// <param name="connectorEditor"></param>
        internal void SetEditor(IConnectorEditor connectorEditor)
        {
            // Must run before the control loads: Load, PageName, PARAMETERID and the change
            // handlers all dereference editor.
            editor = connectorEditor;
        }

        /// <summary>
        /// 再描画（不要）
        /// </summary>
        internal void Reload()
        {
            // The finally block lowers flgReload even when the method returns early because no
            // editor is set.
            try
            {
                flgReload = true;
                if (editor == null)
                    return;
                IConnector connector = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false);
            }
            finally
            {
                flgReload = false;
            }
        }

        /// <summary>
        /// データを保存する
        /// </summary>
        /// <param name="bCommit"></param>
        internal void Save(bool bCommit)
        {
            // A pending edit is committed only when the current cell is not a combo-box cell.
            // Combo-box selections reach the connector through
            // DataGridViewComboBox_SelectedIndexChanged instead.
            DataGridViewCell currentCell = GridParameter.CurrentCell;
            DataGridViewComboBoxCell dataGridViewCheckBox = currentCell as DataGridViewComboBoxCell;
            if (dataGridViewCheckBox == null)
            {
                GridParameter.EndEdit();
            }
            if (currentCell == null)
            {
                return;
            }
        }
        #endregion

        #region event handler
        /// <summary>
        /// 設定画面ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SerialComPage_Load(object sender, EventArgs e)
        {
            // Both guard flags stay raised until the end of the method, so no cell change made
            // while building is written to the connector.
            this.flgReload = true;
            parameterLoad = true;
            LabelMessage.Text = string.Empty;
            // The context-menu icons are stored as icons and are converted to bitmaps for the menu
            // items.
            MenuCopy.Image = Resources.Copy.ToBitmap();
            MenuPaste.Image = Resources.Paste.ToBitmap();
            IConnector connector = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false);
            // The tree is built first because CreateTreeView also sets ParameterNodeName. The grid
            // only receives its columns here; rows are added when a node is selected.
            CreateTreeView(connector, this.PARAMETERID);
            CreateGridView(connector, this.PARAMETERID);
            // With no node selected, the grid starts with no rows.
            CategoryTree.SelectedNode = null;
            CopyButton.Visible = false;
            PasteButton.Visible = false;
            CategoryTree.ExpandAll();
            // Nodes[0] is the root added by CreateTreeView. Scrolling to it shows the top of the
            // fully expanded tree.
            CategoryTree.Nodes[0].EnsureVisible();
            this.flgReload = false ;
            parameterLoad = false;
        } 

        /// <summary>
        /// 設定画面作成
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="parameterID"></param>
        private void CreateGridView(IConnector connector, long parameterID)
        {
            // Columns are added only when the connector holds the parameter; otherwise the grid is
            // left without columns.
            if (connector.HostParameterSet.Contains(parameterID))
            {
                IParameter parameter = connector.HostParameterSet.GetParameter(parameterID);
                if (parameter != null)
                {
                    // The column order is fixed: 0 name, 1 value, 2 element identifier, 3 tree
                    // path, 4 default, 5 min, 6 max. Other methods address cells by these indices,
                    // for example GridParameter[1, row] and GridParameter[2, row], so the order
                    // must not change.
                    GridParameter.Columns.Add("ClmParameter", LabelParameterHeader.Text);
                    GridParameter.Columns.Add("ClmValue", this.LabelValueHeader.Text);
                    GridParameter.Columns.Add("ParameterKey", "ParameterKey");
                    GridParameter.Columns.Add("TreeKey", "TreeKey");
                    GridParameter.Columns.Add("DefaultValue", "DefaultValue");
                    GridParameter.Columns.Add("MinValue", "MinValue");
                    GridParameter.Columns.Add("MaxValue", "MaxValue");
                    GridParameter.Columns["ClmParameter"].Width = 250;
                    GridParameter.Columns["ClmParameter"].ReadOnly = true;
                    GridParameter.Columns["ClmParameter"].SortMode = DataGridViewColumnSortMode.NotSortable;
                    GridParameter.Columns["ClmValue"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    GridParameter.Columns["ClmValue"].SortMode = DataGridViewColumnSortMode.NotSortable;
                    // Only the name and value columns are visible. The rest carry data for the
                    // code, and CreateGridRow fills 2 to 4 only.
                    GridParameter.Columns["ParameterKey"].Visible = false;
                    GridParameter.Columns["TreeKey"].Visible = false;
                    GridParameter.Columns["DefaultValue"].Visible = false;
                    GridParameter.Columns["MinValue"].Visible = false;
                    GridParameter.Columns["MaxValue"].Visible = false;
                }
            }
            GridParameter.MultiSelect = false;
        }

        /// <summary>
        /// データ生成・設定
        /// </summary>
        /// <param name="subElements"></param>
        /// <param name="selectTreeNode"></param>
        private void CreateGridRows(IDataElementCollection subElements, TreeNode selectTreeNode)
        {
            // Rows are built for leaf elements. The selected node's element is searched at any
            // depth, and the leaves of nested groups beneath it are added as well.
            IDataElement nowElement = FindElementForIdentifier(subElements, ((IDataElement)selectTreeNode.Tag).Identifier);
            // If the selected node's element is not found, the grid stays empty.
            if (nowElement != null)
            {
                foreach (IDataElement element in nowElement.SubElements)
                {
                    if (!element.HasSubElements)
                    {
                        // 表示データの生成
                        CreateGridRow(selectTreeNode, element);
                    }
                    else if (element.HasSubElements && element.SubElements.Count > 0)
                    {
                        CreateGridRowsForGroup(element, selectTreeNode);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the group depth first, adding rows in SubElements order and tagging them all with
        /// the same selected node. An element that reports sub-elements but has none yields
        /// nothing.
        /// </summary>
        private void CreateGridRowsForGroup(IDataElement group, TreeNode selectTreeNode)
        {
            foreach (IDataElement element in group.SubElements)
            {
                if (!element.HasSubElements)
                {
                    CreateGridRow(selectTreeNode, element);
                }
                else if (element.SubElements.Count > 0)
                {
                    CreateGridRowsForGroup(element, selectTreeNode);
                }
            }
        }

        /// <summary>
        /// データ行生成・設定
        /// </summary>
        /// <param name="selectTreeNode"></param>
        /// <param name="element"></param>
        private void CreateGridRow(TreeNode selectTreeNode, IDataElement element)
        {
            // Rows are made only for elements that have an identifier, have an access right other
            // than NONE and have no sub-elements.
            if (string.IsNullOrEmpty(element.Identifier))
            { return; }
            // The element must implement IDataElement6, or this cast throws InvalidCastException.
            if (((IDataElement6)element).GetAccessRight(false) == AccessRight.NONE)
            {
                return;
            }
            if (element.HasSubElements)
            {
                return;
            }
            // Gets the FullPath of the first tree node whose Name contains the selected node's
            // Name. If no node matches, no row is added.
            string nodeRoot = this.GetFullPath(selectTreeNode.Name, CategoryTree.Nodes);
            if (nodeRoot == null)
            { return; }
            // Only enumeration elements get a row; every other leaf type is skipped.
            if (element.IsEnumeration)
            {
                DataGridViewComboBoxCell cbo = new DataGridViewComboBoxCell();

                StringBuilder sb = new StringBuilder();
                // Each entry pairs the visible name, which is displayed, with the string from
                // GetValueForEnumeration, which is stored. The cell's Value is therefore that
                // string, and it is what UpdateConnectorValue later writes back.
                DataTable table = new DataTable();
                table.Columns.Add("text", typeof(string));
                table.Columns.Add("val", typeof(string));
                for (int j = 0; j < ((IEnumerationDataElement)element).EnumerationValues.Length; j++)
                {
                    IEnumerationValue enumerationValue = ((IEnumerationDataElement)element).EnumerationValues[j];
                    string valueForEnumeration = ((IEnumerationDataElement)element).GetValueForEnumeration(enumerationValue);
                    DataRow row = table.NewRow();
                    row["text"] = enumerationValue.VisibleName;
                    row["val"] = valueForEnumeration;
                    table.Rows.Add(row);

                    // The tooltip lists every choice's visible name, one per line.
                    sb.AppendLine(enumerationValue.VisibleName);
                }
                cbo.DisplayMember = "text";
                cbo.ValueMember = "val";
                cbo.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                // The drop-down arrow is drawn only on the current cell; other rows show plain
                // text.
                cbo.DisplayStyleForCurrentCellOnly = true;
                cbo.DataSource = table;
                cbo.Value = element.Value;
                // AllowUserToAddRows is false, so no placeholder row exists, and RowCount - 1 is
                // the row just added, the same as index.
                int index = GridParameter.Rows.Add();
                // The Tag holds the element itself. FindRowIndexForIdentifier,
                // FindRowValueForIdentifier and UpdateConnectorValue read it back as IDataElement.
                GridParameter.Rows[GridParameter.RowCount - 1].Tag = element;
                GridParameter[0, index].Value = element.VisibleName;
                GridParameter[1, index] = cbo;
                GridParameter[1, index].Value = element.Value;
                GridParameter[1, index].ToolTipText = sb.ToString();
                // The identifier in column 2 is the key GridParameter_CellValueChanged needs; rows
                // without it are not written.
                GridParameter[2, index].Value = element.Identifier;
                GridParameter[3, index].Value = nodeRoot;
                GridParameter[4, index].Value = element.DefaultValue;
            }
        }

        /// <summary>
        /// ツリー作成
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="parameterId"></param>
        private void CreateTreeView(IConnector connector, long parameterId)
        {
            // The root node stands for the parameter itself. Like every node, its Name comes from
            // VisibleName and its Text, the part shown, comes from Description.
            IParameter parameterData = connector.HostParameterSet.GetParameter(parameterId);
            // Selecting a node whose Name equals this value shows an empty grid.
            ParameterNodeName = parameterData.VisibleName; 
            string name = parameterData.VisibleName;
            string text = parameterData.Description;
            TreeNode parentNode = CreateTreeNode(name, text, parameterData);
            // Children are attached before the root joins the tree.
            this.CreateTree(parentNode, parameterData);
            CategoryTree.Nodes.Add(parentNode);
        }

        /// <summary>
        /// データからツリー生成
        /// </summary>
        /// <param name="parentTreeNode"></param>
        /// <param name="treeNodeElement"></param>
        private void CreateTree(TreeNode parentTreeNode, IDataElement treeNodeElement)
        {
            // Only elements with at least one sub-element become nodes; leaves appear as grid rows
            // instead. The recursion goes as deep as the elements nest.
            foreach (IDataElement element in treeNodeElement.SubElements)
            {
                if (element.HasSubElements && element.SubElements.Count > 0)
                {
                    string name = element.VisibleName;
                    string text = element.Description;
                    TreeNode node = this.CreateTreeNode(name, text, element);
                    parentTreeNode.Nodes.Add(node);
                    CreateTree(node, element);
                }
            }
        }
        /// <summary>
        ///  ツリーのノード作成
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private TreeNode CreateTreeNode(string name, string text, object parameter)
        {
            // CreateGridRows and UpdateConnectorValue cast Tag to IDataElement, so parameter must
            // be a data element.
            return new TreeNode
            {
                Name = name,
                Text = text,
                Tag = parameter
            };
        }

        /// <summary>
        /// ツリーのルート取得
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="nodeCollection"></param>
        /// <returns></returns>
        private string GetFullPath(string nodeName, TreeNodeCollection nodeCollection)
        {
            // A pre-order, depth-first search. A node matches when its Name merely contains
            // nodeName. For example, if a node named "Serial Port 1" comes before one named
            // "Port", searching "Port" returns the first node's path. FullPath is built from the
            // node Texts, the descriptions, joined by the tree's PathSeparator.
            foreach (TreeNode node in nodeCollection)
            {
                if (node.Name.IndexOf(nodeName) > -1)
                {
                    return node.FullPath;
                }
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    string root = GetFullPath(nodeName, node.Nodes);
                    if (root != null)
                        return root;
                }
            }
            return null;
        }

        /// <summary>
        /// キーに対応するノードを検索
        /// </summary>
        /// <param name="subElements"></param>
        /// <param name="findKey"></param>
        /// <returns></returns>
        private IDataElement FindElementForIdentifier(IDataElementCollection subElements, string findKey)
        {
            // A pre-order, depth-first search by exact identifier. The first match wins, and every
            // element with sub-elements is searched below. Null means no match at any depth.
            foreach (IDataElement element in subElements)
            {
                if (element.Identifier.Equals(findKey))
                {
                    return element;
                }
                else if (element.SubElements.Count > 0)
                {
                    IDataElement subElement = FindElementForIdentifier(element.SubElements, findKey);
                    if (subElement != null)
                    {
                        return subElement;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// キーに対応する行を検索
        /// </summary>
        /// <param name="findKey"></param>
        /// <returns></returns>
        private int FindRowIndexForIdentifier(string findKey)
        {
            // A linear scan of the rows by the identifier stored in each row's Tag; -1 means no
            // row holds the key.
            foreach (DataGridViewRow row in GridParameter.Rows)
            {
                if (((IDataElement)row.Tag).Identifier.Equals(findKey))
                {
                    return row.Index;
                }
            }

            return -1;
        }
        /// <summary>
        /// Returns the value cell's text for the row with this identifier. For a text-box cell it
        /// uses EditedFormattedValue, so an uncommitted edit is seen. A combo-box cell gives its
        /// committed Value. The result is an empty string when no row matches or the value is null.
        /// </summary>
        private string FindRowValueForIdentifier(string findKey)
        {
            foreach (DataGridViewRow row in GridParameter.Rows)
            {
                if (((IDataElement)row.Tag).Identifier.Equals(findKey))
                {
                    if (GridParameter[1, row.Index].Value != null)
                    {
                        string val;
                        if (GridParameter[1, row.Index].EditType == typeof(DataGridViewTextBoxEditingControl) && GridParameter[1, row.Index].EditedFormattedValue != null)
                        {
                            val = GridParameter[1, row.Index].EditedFormattedValue.ToString();
                            return val;
                        }
                        val = GridParameter[1, row.Index].Value.ToString();
                        return val;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 値したデータ記録
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private static Dictionary<string, string> SaveDicData(DataGridViewRow row)
        {
            // Snapshot of the name, value and identifier as strings. Convert.ToString turns a null
            // cell value into an empty string.
            Dictionary<string, string> dicData = new Dictionary<string, string>
            {
                { "ClmParameter", Convert.ToString(row.Cells[0].Value) },
                { "ClmValue", Convert.ToString(row.Cells[1].Value) },
                { "ParameterKey", Convert.ToString(row.Cells[2].Value) },
            };
            return dicData;
        }
        #endregion

        #region control event
        /// <summary>
        /// 行クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridParameter_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is a header click and is ignored.
            if (e.RowIndex == -1)
            {
                return;
            }
            DataGridViewCell currentCell = GridParameter[e.ColumnIndex, e.RowIndex];
            if (currentCell is DataGridViewComboBoxCell && currentCell.ReadOnly)
            {
                return;
            }
            // Clicking a combo-box value cell starts editing and opens the list at once, so one
            // click shows the choices. BeginEdit raises EditingControlShowing, which hooks the
            // selection handlers before the list opens.
            if (GridParameter.Columns[e.ColumnIndex].Name == "ClmValue" && GridParameter[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell)
            {
                GridParameter.BeginEdit(true);
                DataGridViewComboBoxEditingControl dataGridViewComboBox = GridParameter.EditingControl as DataGridViewComboBoxEditingControl;
                dataGridViewComboBox.DroppedDown = true;
            }
        }

        /// <summary>
        /// 展開ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonExpand_Click(object sender, EventArgs e)
        {
            // Expands every node and scrolls back to the root.
            this.CategoryTree.ExpandAll();
            CategoryTree.Nodes[0].EnsureVisible();
        }

        /// <summary>
        /// 折りたたみボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCollapse_Click(object sender, EventArgs e)
        {
            // The highlighted node's colours are reset before collapsing, so the old highlight is
            // not left behind.
            if (CategoryTree.SelectedNode != null)
            {
                previousSelectedNode = CategoryTree.SelectedNode;
            }
            if (previousSelectedNode != null)
            {
                previousSelectedNode.BackColor = CategoryTree.BackColor;
                previousSelectedNode.ForeColor = CategoryTree.ForeColor;
            }
            CategoryTree.CollapseAll();
            IConnector connector = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, true);
            IParameter parameterData = connector.HostParameterSet.GetParameter(PARAMETERID);
            // Rows are rebuilt under the load guard for whatever node is still selected after
            // collapsing. The root, or no selection, leaves the grid empty.
            parameterLoad = true;
            this.GridParameter.Rows.Clear();
            if (CategoryTree.SelectedNode != null && !CategoryTree.SelectedNode.Name.Equals(ParameterNodeName))
            {
                CreateGridRows(parameterData.SubElements, CategoryTree.SelectedNode);
            }
            parameterLoad = false;
            if (CategoryTree.SelectedNode != null)
            {
                // The selection is repainted with highlight colours and remembered, so it stays
                // visible and can be reset later.
                CategoryTree.SelectedNode.BackColor = SystemColors.Highlight;
                CategoryTree.SelectedNode.ForeColor = Color.White;
                previousSelectedNode = CategoryTree.SelectedNode;
            }
        }

        /// <summary>
        /// GridPrameter PulldonMenu Change セルの項目のごとに内容の変更の設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridParameter_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid can reuse its editing control, so handlers are attached each time a combo
            // box is shown. The field remembers the control so GridParameter_CellEndEdit can
            // detach them again. The DisplayStyle test matches the ComboBox style that
            // CreateGridRow gives every combo cell.
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                DataGridView dataGridView = (DataGridView)sender;
                if (dataGridView.CurrentCell is DataGridViewComboBoxCell && ((DataGridViewComboBoxCell)dataGridView.CurrentCell).DisplayStyle.ToString() == "ComboBox")
                {
                    dataGridViewComboBox = (DataGridViewComboBoxEditingControl)e.Control;
                    dataGridViewComboBox.SelectedIndexChanged += DataGridViewComboBox_SelectedIndexChanged;
                    dataGridViewComboBox.LostFocus += DataGridViewComboBox_LostFocus;
                }
            }
        }

        /// <summary>
        /// If focus leaves the grid entirely, the edit is ended, and then the handlers are
        /// detached. Any exception from these steps is discarded.
        /// </summary>
        private void DataGridViewComboBox_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (!this.GridParameter.Focused)
                {
                    GridParameter.EndEdit();
                }
                GridParameter_CellEndEdit(sender, null);
            }
            catch { }
        }

        /// <summary>
        /// Grideditイベント終了時の処理。
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e"></param>
        private void GridParameter_CellEndEdit(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // This is wired to CellValidating. It detaches both combo-box handlers and clears the
            // field, so each later editing control starts with a single set. It does not read e,
            // which is why DataGridViewComboBox_LostFocus can pass null.
            if (dataGridViewComboBox != null)
            {
                dataGridViewComboBox.SelectedIndexChanged -= DataGridViewComboBox_SelectedIndexChanged;
                dataGridViewComboBox.LostFocus -= DataGridViewComboBox_LostFocus;
                dataGridViewComboBox = null;
            }
        }

        /// <summary>
        /// ComboBox値変更時の処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridViewComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the chosen value into column 1 of the editing row straight away, then runs
            // the value-change logic with new arguments. The connector is updated as soon as a
            // choice is made, without waiting for the edit to end.
            DataGridViewComboBoxEditingControl box = (DataGridViewComboBoxEditingControl)sender;
            DataGridViewCellEventArgs args = new DataGridViewCellEventArgs(1, box.EditingControlRowIndex);

            GridParameter[args.ColumnIndex,args.RowIndex].Value = box.SelectedValue;
            GridParameter_CellValueChanged(sender, args);
        }

        /// <summary>
        /// GridPrameter セルの内容の変更の設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridParameter_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Writes happen only outside load and reload and only when an editor is set.
            if (flgReload == false && editor != null && !parameterLoad)
            {
                IConnector connector = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, true);
                if (connector != null && connector.HostParameterSet.Contains(PARAMETERID))
                {
                    IParameter parameterData = connector.HostParameterSet.GetParameter(PARAMETERID);
                    int ind = e.RowIndex;
                    // Column 1 holds the value and column 2 the element identifier, as set by
                    // CreateGridRow. A null in either stops the update.
                    DataGridViewCell editingCell = GridParameter[1, ind];
                    object key = GridParameter[2, ind].Value;
                    object val = GridParameter[1, ind].Value;
                    if (val == null)
                    { return; }
                    if (key == null)
                    { return; }
                    // The selected node is captured and assigned back after the update, so the
                    // same node stays selected.
                    TreeNode rootNode = CategoryTree.SelectedNode;
                    UpdateConnectorValue(connector, parameterData, key, val, rootNode, editingCell);
                    CategoryTree.SelectedNode = rootNode;
                }
            }
        }

        /// <summary>
        /// 指定したパラメータIDのIConnectorを更新
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="parameter"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <param name="selectTreeNode"></param>
        /// <param name="editingCell"></param>
        private void UpdateConnectorValue(IConnector connector, IParameter parameter, object key, object val, TreeNode selectTreeNode, DataGridViewCell editingCell)
        {
            // The row's Tag must implement IDataElement2.
            IDataElement2 iDataElement2 = (IDataElement2)GridParameter.Rows[editingCell.RowIndex].Tag;
            // The interface/duplex check runs only when one of these two rows was edited. It reads
            // both rows' current values from the grid.
            if (iDataElement2.Identifier.Equals("AGM1NSCS1M1ExUnitCfg_t_SerialCommunicationInterface") ||
                iDataElement2.Identifier.Equals("AGM1NSCS1M1ExUnitCfg_t_FullDuplexHalfDuplexMode"))
            {

                string serialCommunicationInterfaceValue = FindRowValueForIdentifier("AGM1NSCS1M1ExUnitCfg_t_SerialCommunicationInterface");
                string fullDuplexHalfDuplexModeValue = FindRowValueForIdentifier("AGM1NSCS1M1ExUnitCfg_t_FullDuplexHalfDuplexMode");
                if (!String.IsNullOrEmpty(serialCommunicationInterfaceValue) && !String.IsNullOrEmpty(fullDuplexHalfDuplexModeValue))
                {
                    DataGridViewCell fullDuplexHalfDuplexMode = GridParameter[1, FindRowIndexForIdentifier("AGM1NSCS1M1ExUnitCfg_t_FullDuplexHalfDuplexMode")];
                    // With interface value "2" and duplex value "1", the duplex cell gets an error
                    // text, the warning panel is shown and nothing is written. Changing either
                    // value so the pair no longer matches hides the panel, clears the error and
                    // lets the write go on.
                    if (serialCommunicationInterfaceValue == "2" && fullDuplexHalfDuplexModeValue == "1")
                    {
                        fullDuplexHalfDuplexMode.ErrorText = Resources.SERIALCOM_DUPLEXMODE_NOT_SUPPORTED;
                        WarningPanal.Visible = true;
                        return;
                    }
                    WarningPanal.Visible = false;
                    fullDuplexHalfDuplexMode.ErrorText = string.Empty;
                }
            }
            else
            {
                // While the warning is showing, edits to any other row are not written.
                if (WarningPanal.Visible)
                { return; }
            }
            // Every row with a non-null value is collected, not only the edited one, so the whole
            // visible grid is written back on each change.
            saveChannelList.Clear();
            foreach (DataGridViewRow row in GridParameter.Rows)
            {
                if (row.Cells[1].Value == null)
                { continue; }
                saveChannelList.Add(SaveDicData(row));
            }
            if (saveChannelList != null)
            {
                foreach (var dicData in saveChannelList)
                {
                    // Each key is looked up only below the selected node's element, which is
                    // itself found within the parameter's sub-elements.
                    IDataElement element = FindElementForIdentifier(FindElementForIdentifier(parameter.SubElements, ((IDataElement)selectTreeNode.Tag).Identifier).SubElements, dicData["ParameterKey"]);
                    if (element != null)
                    {
                        string valChk = dicData["ClmValue"];
                        long val8;
                        // Only values that parse as a long are written. For example, "3" is
                        // stored, while "" or "abc" is skipped.
                        if (long.TryParse(valChk, out val8))
                        {
                            element.Value = dicData["ClmValue"];
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ツリーアイテムクリック時
        /// ペアレントノードは表示内容は無いので空表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CategoryTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Remembers which mouse button last clicked a node.
            treeClickButton = e.Button;
        }

        private void CategoryTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            IConnector connector = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false);
            IParameter parameterData = connector.HostParameterSet.GetParameter(PARAMETERID);
            // The grid is rebuilt when the selection was changed by the mouse, the keyboard or
            // code (Mono reports a keyboard move as Unknown). Load and
            // GridParameter_CellValueChanged select no other node, so they do not rebuild it.
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.Unknown)
            {
                parameterLoad = true;
                // A rebuild hides the warning panel; error texts disappear along with the cleared
                // rows.
                WarningPanal.Visible = false;
                this.GridParameter.Rows.Clear();
                // The root node shows an empty grid.
                if (!e.Node.Name.Equals(ParameterNodeName))
                {
                    CreateGridRows(parameterData.SubElements, e.Node);
                }
                parameterLoad = false;
            }
            // Only the old highlight is cleared here. The new selection is painted in
            // CategoryTree_Validating or ButtonCollapse_Click.
            if (previousSelectedNode != null)
            {
                previousSelectedNode.BackColor = CategoryTree.BackColor;
                previousSelectedNode.ForeColor = CategoryTree.ForeColor;
            }
        }

        private void CategoryTree_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs when the tree is validated as focus leaves it. The selected node is painted
            // with highlight colours so it stays visible, and it is remembered so the colours can
            // be reset later.
            if (CategoryTree.SelectedNode != null)
            {
                CategoryTree.SelectedNode.BackColor = SystemColors.Highlight;
                CategoryTree.SelectedNode.ForeColor = Color.White;
                previousSelectedNode = CategoryTree.SelectedNode;
            }
        }
        #endregion
    }
}
