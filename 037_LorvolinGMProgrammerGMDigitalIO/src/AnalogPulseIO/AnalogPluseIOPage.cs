/*
 * Edits one device parameter of a connector as a category tree beside a value grid, with range
 * checks per value, cross-checks between related limits, and copy and paste of leaf values between
 * categories. SetEditor has to run before the Load event, because loading, PageName, PARAMETERID
 * and most handlers read the editor to reach the connector's host parameter set. Load builds the
 * tree and the grid columns. Selecting a node clears the rows and refills them from that node's
 * element subtree, and then ChangeGridCellEnabled greys the rows that switch values turn off. A
 * committed value passes through GridParameterCellValidating, which records problems only as cell
 * ErrorText, and then through GridParameterCellValueChanged and UpdateConnectorValue, which copy
 * numeric grid values back into the data elements unless an error remains under the selected
 * category; the flgReload and parameterLoad flags mark grid rebuilds so that values set by code
 * are not written back.
 */
namespace Lorvolin.GMProgrammer.GMDigitalIO.AnalogPulseIO
{
	using _3S.ElreVia.DeviceEditor;
	using _3S.ElreVia.DeviceObject;
	using Lorvolin.GMProgrammer.GMCommon;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using _3S.ElreVia.Core.Printing;
    using _3S.ElreVia.Controls.MessageBoxes;
    using Lorvolin.GMProgrammer.GMCommon.Properties;

    /// <summary>
    /// Class is IEditorPage
    /// </summary>
    internal class AnalogPluseIOPage : UserControl, IEditorPage, IPrintableEx
    {
        #region Fields

        /// <summary>
        /// Tree node name
        /// </summary>
        private static string parameterNodeName = string.Empty;

        /// <summary>
        /// The connector editor.
        /// </summary>
        private IConnectorEditor editor;

        /// <summary>
        /// The reload flag.
        /// </summary>
        private bool flgReload;

        /// <summary>
        /// The controls below are created, laid out and wired to their handlers in
        /// InitializeComponent. The handlers refer to them by these field names, so a rename has to
        /// be made in both places.
        /// </summary>
        private Label LabelParameterSettings;
        private Button ButtonExpand;
        private Button ButtonCollapse;
        private Label LabelMessage;
        /// <summary>
        /// Value grid for the selected category. CreateGridView adds seven columns whose indexes
        /// the rest of the class uses: 0 visible name, 1 editable value, 2 element identifier, 3
        /// tree full path, 4 default, 5 minimum, 6 maximum; columns 2 to 6 are hidden. Each row's
        /// Tag holds the IDataElement the row was built from, and the identifier lookups read that
        /// Tag rather than column 2.
        /// </summary>
        private DataGridView GridParameter;
        /// <summary>
        /// Category tree built from the parameter's element hierarchy. Each node's Name is the
        /// element's VisibleName, its Text is the element's Description and its Tag is the element
        /// itself. FullPath strings are therefore joined from descriptions, while the checks
        /// against ParameterNodeName compare Name.
        /// </summary>
        private TreeView CategoryTree;
        private Label LabelCategory;
        private Button CopyButton;
        private Button PasteButton;
        /// <summary>
        /// Shortcut menu holding the copy and paste items. CreateTree assigns it to each node below
        /// the top node, and CategoryTreeNodeMouseClick uses its presence on a node to tell
        /// category nodes from the top node.
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem MenuCopy;
        private ToolStripMenuItem MenuPaste;
        private Label LabelParameterHeader;
        private Label LabelValueHeader;
        private TableLayoutPanel TLPAnalogPulseIOPage;
        /// <summary>
        /// Warning panel. It is shown when a value cell is empty on change or when an editable row
        /// under the selected category still carries error text, and hidden again on node
        /// selection, on collapse and when UpdateConnectorValue finds no error.
        /// </summary>
        private Panel WarningPanal;
        private Label WarningLable;
        private PictureBox WarningPictureBox;

        /// <summary>
        /// Raised while code fills or refills the grid: on load, on node selection, on collapse and
        /// after paste. While it is true, GridParameterCellValueChanged writes nothing to the
        /// connector and GridParameterCellValidating checks nothing, so values put in by code are
        /// not treated as user edits.
        /// </summary>
        private bool parameterLoad = false;

        /// <summary>
        /// The list for copy data
        /// </summary>
        private List<Dictionary<string, string>> copyChannelList = new List<Dictionary<string, string>>();

        /// <summary>
        /// The list for paste data
        /// </summary>
        private List<Dictionary<string, string>> saveChannelList = new List<Dictionary<string, string>>();

        /// <summary>
        /// The mouse down on tree button.
        /// </summary>
        private MouseButtons treeClickButton = MouseButtons.None;

        /// <summary>
        /// The previous selected node.
        /// </summary>
        private TreeNode previousSelectedNode = null;

        /// <summary>
        /// The data grid view combo box.
        /// </summary>
        private DataGridViewComboBoxEditingControl dataGridViewComboBox = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogPluseIOPage"/> class.
        /// </summary>
        internal AnalogPluseIOPage()
        {
            // Builds the controls and wires the handlers only. The editor is still null at this
            // point, so SetEditor has to be called before the page is shown and its Load handler
            // runs.
            this.InitializeComponent();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the tree node name. 
        /// </summary>
        /// <value> Name value. </value>
        public static string ParameterNodeName
        {
            get
            {
                return parameterNodeName;
            }

            set
            {
                // The backing field is static, so every instance of this page shares one value,
                // and the instance whose tree was built last decides it. Handlers compare node
                // Name with it to recognise the top node, which gets no grid rows and has copy and
                // paste disabled.
                parameterNodeName = value;
            }
        }

        /// <summary>
        /// the string of Device name.
        /// </summary>
        public string PageName
        {
            get
            {
                // Identifies the connected device by its type number and its id in upper case, and
                // uses that pair as the dictionary key. Each read walks the editor frame to the
                // connector again, so the title follows the device attached at the time of the
                // read.
                string pageName = string.Empty;
                // connectorTypeの取得
                int connectorType = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId).GetDeviceObject().DeviceIdentification.Type;

                //connectorIdの取得
                string connectorId = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId).GetDeviceObject().DeviceIdentification.Id.ToUpper();
                Tuple<int, string> typeAndIdtuple = Tuple.Create(connectorType, connectorId);

                // 辞書．typeAndIdtupleが存在するかどうか
                if (typeAndIdtuple != null && GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY.ContainsKey(typeAndIdtuple))
                {
                    // 存在するならば、SLOTDEVICENAMEDICTIONARYの対応するデバイスの概要名を返す
                    pageName = GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY[typeAndIdtuple] + " " + Resources.TEXP_TITLE_PAGE_NAME_UNIT;
                }
                else
                {
                    // Device not in the dictionary: the title becomes a fixed "Unknown" label
                    // followed by the TEXP_TITLE_PAGE_NAME resource, not by the unit resource used
                    // for known devices.
                    pageName = "Unknown" + " " + Resources.TEXP_TITLE_PAGE_NAME;
                }

                return pageName;
            }
        }

        /// <summary>
        /// the icon of Device edit page.
        /// </summary>
        public Icon Icon
        {
            get { return null; }
        }

        /// <summary>
        /// the control of Device edit page.
        /// </summary>
        public Control Control
        {
            get { return this; }
        }
        /// <summary>
        /// unique number for device FPG
        /// </summary>
        public uint PARAMETERID
        {
            get
            {
                // Stays 0 when the device is not listed. Membership is tested in
                // SLOTDEVICENAMEDICTIONARY, but the id is read from
                // SLOTDEVICEPARAMETERIDDICTIONARY, so a key present in the first dictionary must
                // also be present in the second, or the indexer throws KeyNotFoundException.
                uint parameterId = 0;

                // connectorTypeの取得
                int connectorType = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId).GetDeviceObject().DeviceIdentification.Type;

                //connectorIdの取得
                string connectorId = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId).GetDeviceObject().DeviceIdentification.Id.ToUpper();
                Tuple<int, string> typeAndIdtuple = Tuple.Create(connectorType, connectorId);

                // 辞書．typeAndIdtupleが存在するかどうか
                if (typeAndIdtuple != null && GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY.ContainsKey(typeAndIdtuple))
                {
                    // 存在するならば、SLOTDEVICEPARAMETERIDDICTIONARYの対応するパラメータIDを返す
                    parameterId = GMProgrammerDefine.SLOTDEVICEPARAMETERIDDICTIONARY[typeAndIdtuple];
                }
                // The id is recomputed on every read, and several handlers read it more than once
                // per event; each read walks to the connector again.
                return parameterId;
            }
        }
        #endregion
        IPrintPainterEx IPrintableEx.CreatePrintPainter(long position_In, int size_In)
        {
            // The print painter is built from the editor and its parameter filter, not from the
            // grid contents, so unsaved grid text does not reach it. The position and size
            // arguments are not passed on.
            return new AnalogPulseIOPrintPainter(this.editor, this.editor.GetParameterFilter());
        }

        #region Methods

        /// <summary>
        /// Reference of IConnectorEditor editor.
        /// </summary>
        /// <param name="connectorEditor">Parameter editor.</param>
        internal void SetEditor(IConnectorEditor connectorEditor)
        {
            // Stores the connector editor through which every lookup of connector, parameter and
            // pages goes. It has to be set before the control loads.
            this.editor = connectorEditor;
        }

        /// <summary>
        /// Reload the parameter.
        /// </summary>
        internal void Reload()
        {
            try
            {
                // The flag is raised before the null check, and the finally block lowers it again
                // on every exit, including the early return when no editor is set.
                this.flgReload = true;

                if (this.editor == null)
                {
                    return;
                }

                IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId);

            }
            finally
            {
                this.flgReload = false;
            }
        }

        /// <summary>
        /// Save parameters.
        /// </summary>
        /// <param name="bCommit">
        /// The b commit.
        /// </param>
        internal void Save(bool bCommit)
        {
            // Commits the cell being edited. A text cell is ended with EndEdit, so the typed text
            // reaches the grid and runs validation and write-back. A combo box cell is not ended
            // here, because DataGridViewComboBox_SelectedIndexChanged has already pushed each
            // choice into the grid.
            DataGridViewCell celBase = this.GridParameter.CurrentCell;

            DataGridViewComboBoxCell cbxCell = celBase as DataGridViewComboBoxCell;
            if (cbxCell == null)
            {
                this.GridParameter.EndEdit();
            }
            // Without a current cell, for example in an empty grid, there is nothing further to
            // normalise.
            if (celBase == null)
            {
                return;
            }

            // Range-type rows hold their value as a long while being edited (CellBeginEdit) and as
            // a string otherwise. A non-empty value is stored back in string form so the row
            // matches that convention; an empty value is left unchanged.
            if (((IDataElement)this.GridParameter.Rows[celBase.RowIndex].Tag).IsRangeType)
            {
                // 入力値が空ならば、入力値の更新はしない
                if (celBase.Value?.ToString() != null && !string.IsNullOrEmpty(celBase.Value.ToString()))
                {
                    celBase.Value = celBase.Value.ToString();
                }
            }
        }

        #endregion

        #region EventHandling

        /// <summary>
        /// Page load event.
        /// </summary>
        /// <param name="sender">
        /// The b commit.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AnalogPulsePageLoad(object sender, EventArgs e)
        {
            // Both flags stay raised for the whole build, because adding rows and setting cell
            // values raise CellValueChanged, which must not write back while the grid is being
            // filled.
            this.flgReload = true;
            parameterLoad = true;

            // 先頭ページ名にPulseが含まれるならば、文言を表示しない
            if (this.editor.Pages[0].PageName.Contains("Pulse"))
            {
                // The test reads the PageName of the editor's first page, not of this page, so
                // whether the mapping notice is shown depends on which page the editor lists
                // first.
                LabelMessage.Text = string.Empty;
            }
            else
            {
                LabelMessage.Text = Resources.MSG_ERROR_MAPPING_NOTICE;
            }

            // 右メニュー画像取得
            this.MenuCopy.Image = Resources.Copy.ToBitmap();
            // The menu icons are converted from the resource icons to bitmaps on each load.
            this.MenuPaste.Image = Resources.Paste.ToBitmap();

            // Gridの初期化
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId);
            // The tree is built first, because CreateTreeView also sets ParameterNodeName, which
            // later handlers compare with node names. CreateGridView then adds only the columns;
            // rows appear when a node is selected.
            this.CreateTreeView(connector, this.PARAMETERID);
            this.CreateGridView(connector, this.PARAMETERID);

            // Buttonの初期化
            this.CategoryTree.SelectedNode = null;
            // Nothing is selected after load, so copy and paste start disabled. Node selection,
            // key handling and the shortcut menu enable them again.
            this.CopyButton.Enabled = false;
            this.PasteButton.Enabled = false;

            // Expands the whole tree and scrolls the top node into view. Nodes[0] is the node that
            // CreateTreeView has just added.
            this.CategoryTree.ExpandAll();
            this.CategoryTree.Nodes[0].EnsureVisible();

            // The flags are lowered directly, not in a finally block, so if any step above throws,
            // both flags remain set.
            this.flgReload = false;
            this.parameterLoad = false;
        }

        /// <summary>
        /// Crate grid view.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="parameterId">parameter id.</param>
        private void CreateGridView(IConnector connector, long parameterId)
        {
            // Columns are created only when the connector has the parameter and GetParameter
            // returns it. The order of the Add calls fixes the column indexes 0 to 6 that the rest
            // of the class addresses.
            if (connector.HostParameterSet.Contains(parameterId))
            {
                IParameter parameter = connector.HostParameterSet.GetParameter(parameterId);
                if (parameter != null)
                {
                    // Create column name
                    this.GridParameter.Columns.Add("ClmParameter", this.LabelParameterHeader.Text);

                    // The header texts come from the hidden header labels, so they follow the
                    // labels' resource texts.
                    this.GridParameter.Columns.Add("ClmValue", this.LabelValueHeader.Text);

                    // Identifier column. SaveDicData takes the write-back key from here. During a
                    // rebuild, assigning this column raises CellValueChanged for column 2, and
                    // that branch converts a range row's value to a long.
                    this.GridParameter.Columns.Add("ParameterKey", "ParameterKey");

                    this.GridParameter.Columns.Add("TreeKey", "TreeKey");

                    // TreeKey (column 3, added just above) holds the tree path that IsErrorText
                    // filters on. DefaultValue (column 4) is read by validation when the typed
                    // value is null. MinValue and MaxValue (columns 5 and 6) give the starting
                    // bounds of the range check.
                    this.GridParameter.Columns.Add("DefaultValue", "DefaultValue");

                    this.GridParameter.Columns.Add("MinValue", "MinValue");

                    this.GridParameter.Columns.Add("MaxValue", "MaxValue");

                    // Set column width property
                    this.GridParameter.Columns["ClmParameter"].Width = 250;
                    // The name column is read-only, and no column can be sorted, because code
                    // addresses rows by index and the enable rules depend on the order in which
                    // the elements appear.
                    this.GridParameter.Columns["ClmParameter"].ReadOnly = true;
                    this.GridParameter.Columns["ClmParameter"].SortMode = DataGridViewColumnSortMode.NotSortable;
                    // The value column fills whatever width the name column leaves.
                    this.GridParameter.Columns["ClmValue"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.GridParameter.Columns["ClmValue"].SortMode = DataGridViewColumnSortMode.NotSortable;

                    // Set column visible property
                    this.GridParameter.Columns["ParameterKey"].Visible = false;
                    // Hidden columns keep row metadata next to the values. Their indexes must not
                    // change, because most code addresses cells by number.
                    this.GridParameter.Columns["TreeKey"].Visible = false;
                    this.GridParameter.Columns["DefaultValue"].Visible = false;
                    this.GridParameter.Columns["MinValue"].Visible = false;
                    this.GridParameter.Columns["MaxValue"].Visible = false;
                }
            }

            // Single selection keeps CurrentCell the one edited cell that Save and the edit
            // handlers look at.
            this.GridParameter.MultiSelect = false;
        }

        /// <summary>
        /// Required data row created by recursive processing.
        /// </summary>
        /// <param name="subElements">Lower element of a tree.</param>
        /// <param name="selectTreeNode">Selected tree node.</param>
        private void CreateGridRows(IDataElementCollection subElements, TreeNode selectTreeNode)
        {
            // Grid初期化対象データの取得
            IDataElement element = subElements[((IDataElement)selectTreeNode.Tag).Identifier];
            // Looks up the selected node's element by identifier in the collection passed in. If
            // the lookup gives null, no rows are added and ChangeGridCellEnabled does not run. The
            // recursive call below passes a nested collection but still looks up the same node
            // identifier.
            if (element != null)
            {
                // Only the direct children of the found element are visited at this level: leaves
                // become rows and branches recurse.
                foreach (IDataElement subElement in element.SubElements)
                {
                    // Leaf children become rows in the order the element lists them.
                    // ChangeGridCellEnabled depends on that order when it toggles the rows that
                    // follow a switch row.
                    if (!subElement.HasSubElements)
                    {
                        // Gridに1レコード分初期化し、追加する
                        this.CreateGridRow(selectTreeNode, subElement);
                    }
                    else if (subElement.HasSubElements && (subElement.SubElements.Count > 0))
                    {
                        // 下位にElementがある時、再帰処理にてさらに下位Elementよりデータ取得し行を作成する
                        this.CreateGridRows(subElement.SubElements, selectTreeNode);
                    }
                }

                // グリッドの有効無効を設定
                this.ChangeGridCellEnabled();
            }
        }

        /// <summary>
        /// Create Data row.
        /// </summary>
        /// <param name="selectTreeNode">Selected tree node.</param>
        /// <param name="element">Data row created.</param>
        private void CreateGridRow(TreeNode selectTreeNode, IDataElement element)
        {
            // IDが取得できない場合は、処理を抜けて情報を行作成対象としない
            if (string.IsNullOrEmpty(element.Identifier))
            {
                // An element without an identifier could not be found again by the identifier
                // lookups, so it gets no row.
                return;
            }

            // 取得できたIDのアクセス権が無効の場合は行作成対象としない
            var iDataElement6 = (IDataElement6)element;
            // The element must also implement IDataElement6, otherwise the explicit cast throws
            // InvalidCastException. Elements whose access right is None are not shown.
            if (iDataElement6.GetAccessRight(false) == AccessRight.None)
            {
                return;
            }

            // 下位Elementがある場合は、行作成の対象としない
            if (element.HasSubElements)
            {
                // Branch elements are not turned into rows here; their leaves are reached through
                // CreateGridRows.
                return;
            }

            // 項目のツリーのFullPathの取得
            string treeFullPath = this.GetFullPath(selectTreeNode.Name, this.CategoryTree.Nodes);

            // ツリーのFullPathが取得出来ない場合は処理を終了する
            if (treeFullPath == null)
            {
                // The path comes from the first node whose Name contains the selected node's Name,
                // so a node with a longer name that includes this one can be found instead. When
                // no node matches, the row is not added.
                return;
            }

            // Four row shapes follow: enumerations get a combo box cell, range types and "INT" get
            // hidden bounds, and any other type gets a plain text value without bounds.
            if (element.IsEnumeration)
            {
                // Combo box cell backed by a small table. The display text is each option's
                // VisibleName and the stored value is the option's position as a string. Example:
                // options Off and On give the rows (Off, "0") and (On, "1"), so the element's
                // Value is expected to be "0" or "1".
                DataGridViewComboBoxCell comboBoxCell = new DataGridViewComboBoxCell();

                StringBuilder sb = new StringBuilder();

                DataTable table = new DataTable();

                table.Columns.Add("text", typeof(string));

                table.Columns.Add("val", typeof(string));

                IEnumerationDataElement enumerationElement = (IEnumerationDataElement)element;

                for (int i = 0; i < enumerationElement.EnumerationValues.Length; ++i)
                {
                    IEnumerationValue item = enumerationElement.EnumerationValues[i];

                    DataRow row = table.NewRow();

                    row["text"] = item.VisibleName;

                    row["val"] = i.ToString();

                    table.Rows.Add(row);

                    // Collects the option names one per line for the value cell's tooltip.
                    sb.AppendLine(item.VisibleName);
                }

                comboBoxCell.DisplayMember = "text";

                comboBoxCell.ValueMember = "val";

                // The drop-down arrow is drawn only on the current cell. ChangeGridCellEnabled
                // switches DisplayStyle to Nothing on rows it makes read-only, and
                // GridParameter_EditingControlShowing hooks only editors of cells whose style is
                // ComboBox.
                comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;

                comboBoxCell.DisplayStyleForCurrentCellOnly = true;

                comboBoxCell.DataSource = table;

                comboBoxCell.Value = element.Value;

                // Add data grid row
                this.GridParameter.Rows.Add();
                // RowCount - 1 is the row just added. Tag is set first so that handlers raised by
                // the value assignments below can already read the element.
                this.GridParameter.Rows[this.GridParameter.RowCount - 1].Tag = element;
                this.GridParameter[0, this.GridParameter.RowCount - 1].Value = element.VisibleName;
                // Replaces the default text box cell of column 1 with the combo cell, then sets
                // the value again on the cell that now sits in the grid.
                this.GridParameter[1, this.GridParameter.RowCount - 1] = comboBoxCell;
                this.GridParameter[1, this.GridParameter.RowCount - 1].Value = element.Value;
                this.GridParameter[1, this.GridParameter.RowCount - 1].ToolTipText = sb.ToString();

                // The identifier, tree path and default fill the hidden columns; enumeration rows
                // leave MinValue and MaxValue empty.
                this.GridParameter[2, this.GridParameter.RowCount - 1].Value = element.Identifier;

                this.GridParameter[3, this.GridParameter.RowCount - 1].Value = treeFullPath;
                this.GridParameter[4, this.GridParameter.RowCount - 1].Value = element.DefaultValue;
            }
            else if (element.IsRangeType)
            {
                // Add data grid row
                this.GridParameter.Rows.Add();
                // Range-type row. An empty element value is shown as the element's default
                // instead.
                this.GridParameter.Rows[this.GridParameter.RowCount - 1].Tag = element;

                // Set value column
                if (string.IsNullOrEmpty(element.Value))
                {
                    this.GridParameter[1, this.GridParameter.RowCount - 1].Value = element.DefaultValue;
                }
                else
                {
                    this.GridParameter[1, this.GridParameter.RowCount - 1].Value = element.Value;
                }

                // The identifier is written after the value column. During a rebuild that write
                // reaches GridParameterCellValueChanged as a column 2 change, which converts this
                // row's value to a long when it parses.
                this.GridParameter[0, this.GridParameter.RowCount - 1].Value = element.VisibleName;

                // Set identifier
                this.GridParameter[2, this.GridParameter.RowCount - 1].Value = element.Identifier;

                // Set Min
                this.GridParameter[5, this.GridParameter.RowCount - 1].Value = element.MinValue;

                // Set Max
                this.GridParameter[6, this.GridParameter.RowCount - 1].Value = element.MaxValue;

                // Set full path
                this.GridParameter[3, this.GridParameter.RowCount - 1].Value = treeFullPath;

                // Range rows take MinValue and MaxValue from the element.
                // GridParameterCellValidating starts from these bounds before its rules for
                // particular identifiers replace them.
                this.GridParameter[4, this.GridParameter.RowCount - 1].Value = element.DefaultValue;
            }
            else if (element.GetTypeString().Equals("INT"))
            {
                // Add data grid row
                this.GridParameter.Rows.Add();
                // Elements typed "INT" get fixed 16-bit bounds, -32768 to 32767, stored as short.
                this.GridParameter.Rows[this.GridParameter.RowCount - 1].Tag = element;

                // Set value column
                if (string.IsNullOrEmpty(element.Value))
                {
                    this.GridParameter[1, this.GridParameter.RowCount - 1].Value = element.DefaultValue;
                }
                else
                {
                    this.GridParameter[1, this.GridParameter.RowCount - 1].Value = element.Value;
                }

                this.GridParameter[0, this.GridParameter.RowCount - 1].Value = element.VisibleName;

                // Set identifier
                this.GridParameter[2, this.GridParameter.RowCount - 1].Value = element.Identifier;

                // Set Min
                this.GridParameter[5, this.GridParameter.RowCount - 1].Value = (short)-32768;

                // Set Max
                this.GridParameter[6, this.GridParameter.RowCount - 1].Value = (short)32767;

                // Set full path
                this.GridParameter[3, this.GridParameter.RowCount - 1].Value = treeFullPath;

                this.GridParameter[4, this.GridParameter.RowCount - 1].Value = element.DefaultValue;
            }
            else
            {
                // Add data grid row
                this.GridParameter.Rows.Add();
                // Any other type gets value and metadata but no bounds. Validation then starts
                // this row at 0 to 0, because Convert.ToInt64 of an empty cell is 0, until one of
                // its rules replaces the bounds.
                this.GridParameter.Rows[this.GridParameter.RowCount - 1].Tag = element;

                // Set value column
                if (string.IsNullOrEmpty(element.Value))
                {
                    this.GridParameter[1, this.GridParameter.RowCount - 1].Value = element.DefaultValue;
                }
                else
                {
                    this.GridParameter[1, this.GridParameter.RowCount - 1].Value = element.Value;
                }

                this.GridParameter[0, this.GridParameter.RowCount - 1].Value = element.VisibleName;

                // Set identifier
                this.GridParameter[2, this.GridParameter.RowCount - 1].Value = element.Identifier;

                // Set full path
                this.GridParameter[3, this.GridParameter.RowCount - 1].Value = treeFullPath;

                this.GridParameter[4, this.GridParameter.RowCount - 1].Value = element.DefaultValue;
            }

        }

        /// <summary>
        /// Tree view initialization
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="parameterId">parameter id.</param>
        private void CreateTreeView(IConnector connector, long parameterId)
        {
            // Unlike CreateGridView, no Contains or null check is made before the parameter's
            // members are read.
            IParameter parameter = connector.HostParameterSet.GetParameter(parameterId);

            // Tree node name set
            ParameterNodeName = parameter.VisibleName;
            // Top node: its Name is the parameter's VisibleName, which is also stored in
            // ParameterNodeName, and its Text is the parameter's description.
            string visibleName = parameter.VisibleName;
            string description = parameter.Description;

            ////Create top node named with a visible name
            TreeNode topTreeNode = this.CreateTreeNode(visibleName, description, parameter);

            // The subtree is attached before the top node joins the tree.
            this.CreateTree(topTreeNode, parameter);

            this.CategoryTree.Nodes.Add(topTreeNode);
        }

        /// <summary>
        /// Create tree
        /// </summary>
        /// <param name="parentTreeNode">The parent tree node.</param>
        /// <param name="treeNodeElement">The tree node element.</param>
        private void CreateTree(TreeNode parentTreeNode, IDataElement treeNodeElement)
        {
            // Walks the element tree depth-first. Only elements with at least one sub-element
            // become nodes, so leaves appear in the grid and not in the tree.
            foreach (IDataElement element in treeNodeElement.SubElements)
            {
                if (element.HasSubElements && (element.SubElements.Count > 0))
                {
                    string visibleName = element.VisibleName;
                    string description = element.Description;
                    TreeNode channelTreeNode1 = this.CreateTreeNode(visibleName, description, element);
                    // Category nodes get the shared shortcut menu; the top node does not.
                    channelTreeNode1.ContextMenuStrip = this.contextMenuStrip1;
                    parentTreeNode.Nodes.Add(channelTreeNode1);
                    this.CreateTree(channelTreeNode1, element);
                }
            }
        }

        /// <summary>
        /// Crate tree nodes.
        /// </summary>
        /// <param name="name">with the name.</param>
        /// <param name="text">with the text.</param>
        /// <param name="parameter">with parameters.</param>
        /// <returns>Tree view node.</returns>
        private TreeNode CreateTreeNode(string name, string text, object parameter)
        {
            // Name receives the name argument and Text the text argument; the callers pass the
            // visible name and the description.
            TreeNode treeNode = new TreeNode
            {
                Name = name,
                Text = text,
                Tag = parameter
            };

            return treeNode;
        }

        /// <summary>
        /// Get tree elements.
        /// </summary>
        /// <param name="nodeName">The node name.</param>
        /// <param name="nodeCollection">The node collection.</param>
        /// <returns>Tree elements are stored.</returns>
        private string GetFullPath(string nodeName, TreeNodeCollection nodeCollection)
        {
            // Depth-first search that returns the FullPath of the first node whose Name contains
            // nodeName as a substring (culture-sensitive IndexOf). Example: a search for "Ch1"
            // stops at "Ch10" if that node comes first. An empty nodeName matches the first node.
            // Returns null when nothing matches.
            foreach (TreeNode node in nodeCollection)
            {
                if (node.Name.IndexOf(nodeName) > -1)
                {
                    return node.FullPath;
                }
                else if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    string fullPath = this.GetFullPath(nodeName, node.Nodes);

                    if (fullPath != null)
                    {
                        return fullPath;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get full path to matching tree nodes referenced by nodes.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="nodes">The nodes list.</param>
        /// <returns>Node fullpath.</returns>
        private TreeNode FindNodeAtFullPath(string path, TreeNodeCollection nodes)
        {
            // Exact comparison with FullPath, which is the node Texts joined by the tree's
            // PathSeparator. Returns the first match in depth-first order, or null.
            foreach (TreeNode node in nodes)
            {
                if (node.FullPath.Equals(path))
                {
                    return node;
                }
                else if (node.Nodes.Count > 0)
                {
                    TreeNode found = this.FindNodeAtFullPath(path, node.Nodes);

                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Find lower elements with the specified name.
        /// </summary>
        /// <param name="subElements">The sub elements.</param>
        /// <param name="findKey">The find key.</param>
        /// <returns>Subelements are stored.</returns>
        private IDataElement FindElementForName(IDataElementCollection subElements, string findKey)
        {
            // Depth-first search by VisibleName with ordinal string equality; returns null when
            // nothing matches.
            foreach (IDataElement subElement in subElements)
            {
                if (subElement.VisibleName.Equals(findKey))
                {
                    return subElement;
                }
                else if (subElement.SubElements.Count > 0)
                {
                    IDataElement foundElement = this.FindElementForName(subElement.SubElements, findKey);

                    if (foundElement != null)
                    {
                        return foundElement;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The find grid view data rows.
        /// </summary>
        /// <param name="findKey">The find key.</param>
        /// <returns>Row subscript.</returns>
        private int FindRowIndexForIdentifier(string findKey)
        {
            // Linear scan by the Identifier of each row's Tag. Returns -1 when no row matches, and
            // callers use the result directly as a row index.
            foreach (DataGridViewRow row in this.GridParameter.Rows)
            {
                if (((IDataElement)row.Tag).Identifier.Equals(findKey))
                {
                    return row.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// The find row value for identifier.
        /// </summary>
        /// <param name="findKey">The find key.</param>
        /// <returns>Cell value.</returns>
        private string FindRowValueForIdentifier(string findKey)
        {
            // Returns the value of the first row whose identifier matches and whose value is not
            // null. Text box cells return EditedFormattedValue, the text currently typed, so
            // checks run during editing see the uncommitted entry. Combo cells return the stored
            // option index string.
            foreach (DataGridViewRow row in this.GridParameter.Rows)
            {
                if (((IDataElement)row.Tag).Identifier.Equals(findKey) && this.GridParameter[1, row.Index].Value != null)
                {
                    if (this.GridParameter[1, row.Index].EditType == typeof(DataGridViewTextBoxEditingControl) && this.GridParameter[1, row.Index].EditedFormattedValue != null)
                    {
                        string value = this.GridParameter[1, row.Index].EditedFormattedValue.ToString();
                        return value;
                    }

                    string cellValue = this.GridParameter[1, row.Index].Value.ToString();
                    return cellValue;
                }
            }
            // Returns an empty string, not null, when no row matches. A missing or empty switch
            // row therefore fails callers' comparisons with "0" and "1", and those comparisons
            // toggle nothing.
            return string.Empty;
        }

        /// <summary>
        /// The find element for identifier.
        /// </summary>
        /// <param name="subElements">The sub elements.</param>
        /// <param name="findKey">The find key.</param>
        /// <returns>Identifier.</returns>
        private IDataElement FindElementForIdentifier(IDataElementCollection subElements, string findKey)
        {
            // Depth-first search by exact identifier. UpdateConnectorValue uses it to find the
            // element that each grid value is written into.
            foreach (IDataElement subElement in subElements)
            {
                if (subElement.Identifier.Equals(findKey))
                {
                    return subElement;
                }
                else if (subElement.SubElements.Count > 0)
                {
                    IDataElement foundElement = this.FindElementForIdentifier(subElement.SubElements, findKey);

                    if (foundElement != null)
                    {
                        return foundElement;
                    }
                }
            }
            return null;
        }

        #region ボタン


        /// <summary>
        /// The button expand click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void ButtonExpandClick(object sender, EventArgs e)
        {
            // Expand all
            this.CategoryTree.ExpandAll();

            // Select first node
            this.CategoryTree.Nodes[0].EnsureVisible();
        }

        /// <summary>
        /// The button collapse click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void ButtonCollapseClick(object sender, EventArgs e)
        {
            // Remembers the current selection before the tree collapses.
            if (this.CategoryTree.SelectedNode != null)
            {
                this.previousSelectedNode = this.CategoryTree.SelectedNode;
            }

            if (this.previousSelectedNode != null)
            {
                // Resets the node painted by CategoryTreeValidating to the tree's own colours, so
                // only the node highlighted below stays marked.
                this.previousSelectedNode.BackColor = this.CategoryTree.BackColor;

                this.previousSelectedNode.ForeColor = this.CategoryTree.ForeColor;
            }

            // Collapse all
            this.CategoryTree.CollapseAll();

            // Action to click collapse button
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, true);

            // gets pwm parameters
            IParameter parameter = connector.HostParameterSet.GetParameter(PARAMETERID);

            // The grid is rebuilt for whatever node is selected after the collapse. The rebuild
            // runs under parameterLoad so it does not write back, and the warning panel is hidden
            // until a new error appears.
            this.parameterLoad = true;
            this.WarningPanal.Visible = false;

            this.GridParameter.Rows.Clear();

            // This process does not work if 
            // the first layer is selected
            if (this.CategoryTree.SelectedNode != null
                && !this.CategoryTree.SelectedNode.Name.Equals(ParameterNodeName))
            {
                // Add data grid view
                this.CreateGridRows(parameter.SubElements, this.CategoryTree.SelectedNode);
                // Copy is possible on any category node; paste additionally needs a non-empty copy
                // list.
                this.CopyButton.Enabled = true;
                if (this.copyChannelList != null && this.copyChannelList.Count > 0)
                {
                    this.PasteButton.Enabled = true;
                }
            }
            else
            {
                // With the top node selected or no selection, both buttons are disabled.
                this.CopyButton.Enabled = false;
                this.PasteButton.Enabled = false;
            }

            this.parameterLoad = false;

            if (this.CategoryTree.SelectedNode != null)
            {
                // The selected node is painted with highlight colours and recorded, so the next
                // selection or collapse can reset it.
                this.CategoryTree.SelectedNode.BackColor = SystemColors.Highlight;

                this.CategoryTree.SelectedNode.ForeColor = Color.White;

                this.previousSelectedNode = this.CategoryTree.SelectedNode;
            }
        }

        /// <summary>
        /// The grid parameter_ editing control showing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void GridParameter_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only combo box editors are hooked. The grid reuses its editing control, so the
            // handlers attached here are removed again in GridParameter_CellEndEdit; otherwise
            // each opening would add another subscription and a single choice would be handled
            // several times.
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                // The ComboBox display style remains on rows that ChangeGridCellEnabled leaves
                // editable. Rows it makes read-only have Nothing and are not hooked.
                if (dgv.CurrentCell is DataGridViewComboBoxCell && ((DataGridViewComboBoxCell)dgv.CurrentCell).DisplayStyle.ToString() == "ComboBox")
                {
                    this.dataGridViewComboBox = (DataGridViewComboBoxEditingControl)e.Control;
                    this.dataGridViewComboBox.SelectedIndexChanged += new EventHandler(this.DataGridViewComboBox_SelectedIndexChanged);
                    this.dataGridViewComboBox.LostFocus += new EventHandler(DataGridViewComboBox_LostFocus);
                }
            }
        }

        /// <summary>
        /// The data grid view combo box_ lost focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void DataGridViewComboBox_LostFocus(object sender, EventArgs e)
        {
            // Commits the edit when focus has moved somewhere outside the grid, then unhooks the
            // editor. Any exception in either step is swallowed and not reported.
            try
            {


                if (!this.GridParameter.Focused)
                {
                    this.GridParameter.EndEdit();
                }

                // Called with null event data; GridParameter_CellEndEdit does not read its event
                // argument.
                this.GridParameter_CellEndEdit(sender, null);

            }
            catch
            {
                /* 処理無し */
            }
        }

        /// <summary>
        /// The grid parameter_ cell end edit.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void GridParameter_CellEndEdit(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Runs on the grid's CellValidating event (see InitializeComponent) and from the
            // LostFocus handler. It removes both handlers from the hooked combo editor and forgets
            // the editor.
            if (this.dataGridViewComboBox != null)
            {
                // Removal works with newly created delegates, because delegates for the same
                // method and target compare equal.
                this.dataGridViewComboBox.SelectedIndexChanged -= new EventHandler(this.DataGridViewComboBox_SelectedIndexChanged);
                this.dataGridViewComboBox.LostFocus -= new EventHandler(this.DataGridViewComboBox_LostFocus);
                this.dataGridViewComboBox = null;
            }
        }

        /// <summary>
        /// The data grid view combo box_ selected index changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void DataGridViewComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes each new choice into column 1 of the editor's row at once, then runs the
            // value-changed logic as if the cell had changed, so the connector is updated without
            // leaving the cell. SelectedValue is the option's index string from the cell's table.
            DataGridViewComboBoxEditingControl dataGridViewComboBoxEditingControl =
                (DataGridViewComboBoxEditingControl)sender;

            // create instance the top row
            var cellEventArgs = new DataGridViewCellEventArgs(1, dataGridViewComboBoxEditingControl.EditingControlRowIndex);

            this.GridParameter[cellEventArgs.ColumnIndex, cellEventArgs.RowIndex].Value =
                dataGridViewComboBoxEditingControl.SelectedValue;

            this.GridParameterCellValueChanged(sender, cellEventArgs);
        }

        #endregion

        #region ユーザコントロールのイベント

        /// <summary>
        /// Cell value change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void GridParameterCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Changes made by code (during reload or load, or without an editor) are not written
            // back. The only work done for them: when column 2 of a range row is set, as
            // CreateGridRow does after setting the value, the row's value is converted to a long
            // if it parses; otherwise it stays as it was.
            if (this.flgReload || this.editor == null || this.parameterLoad)
            {
                var row = e.RowIndex;
                var column = e.ColumnIndex;
                if (column == 2)
                {
                    if (((IDataElement)this.GridParameter.Rows[row].Tag).IsRangeType)
                    {
                        try
                        {
                            this.GridParameter[1, row].Value =
                                Convert.ToInt64(this.GridParameter[1, row].Value.ToString());
                        }
                        catch (Exception exception)
                        {
                            /* 処理無し */
                        }

                    }
                }
                // Every change made by code ends here, whatever column it was in.
                return;
            }

            // The connector is looked up again for each change. Without a connector or the
            // parameter there is nothing to write to.
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, true);

            if (connector == null || !connector.HostParameterSet.Contains(this.PARAMETERID))
            {
                return;
            }

            // gets pwm parameters
            IParameter parameter = connector.HostParameterSet.GetParameter(this.PARAMETERID);

            // Column 1 of the changed row is read whatever column changed, so a change to a hidden
            // column is treated like a change of the value.
            var rowIndex = e.RowIndex;
            var columnIndex = e.ColumnIndex;

            // New value
            DataGridViewCell cellValue = this.GridParameter[1, rowIndex];

            // get editting cell
            object editingCell = this.GridParameter[2, rowIndex].Value;

            // Gets the current value of a grid
            object columValue = this.GridParameter[1, rowIndex].Value;

            // An empty value cell shows the warning and writes nothing.
            if (columValue == null)
            {
                this.WarningPanal.Visible = true;

                return;
            }

            // A row without an identifier in column 2 is skipped.
            if (editingCell == null)
            {
                /* 処理無し */
                return;
            }

            // The selection is read before the update and set again afterwards.
            var selectTreeNode = this.CategoryTree.SelectedNode;

            this.UpdateConnectorValue(connector, parameter, editingCell, columValue, selectTreeNode, cellValue);

            this.CategoryTree.SelectedNode = selectTreeNode;
        }

        /// <summary>
        /// Change grid cell enabled.
        /// </summary>
        private void ChangeGridCellEnabled()
        {
            // 出力処理方式
            string outputProcess = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_OutputProcess");
            // Two switch blocks run in turn, the output-process row first and then the
            // conversion-process row. Both follow one pattern: "0" greys rows 1 onward, and "1"
            // makes them editable and then reapplies each dependent switch. A missing switch row
            // yields an empty string, so its block changes nothing.
            if (outputProcess != null)
            {
                if (outputProcess.ToString() == "0")
                {
                    // 出力処理無効時は全項目を編集不可にする
                    for (int i = 1; i < this.GridParameter.RowCount; i++)
                    {
                        // Starting at 1 leaves row 0's state and colour untouched.
                        this.GridParameter.Rows[i].ReadOnly = true;
                        this.GridParameter[1, i].Style.BackColor = Color.LightGray;
                        var comboBoxCell = this.GridParameter[1, i] as DataGridViewComboBoxCell;
                        if (comboBoxCell != null)
                        {
                            // Combo cells also lose their drop-down arrow, which keeps
                            // GridParameter_EditingControlShowing from hooking their editor.
                            comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        }
                    }
                }
                else if (outputProcess.ToString() == "1")
                {
                    // 出力処理有効時は全項目を編集可能にする
                    for (int i = 1; i < this.GridParameter.RowCount; i++)
                    {
                        this.GridParameter.Rows[i].ReadOnly = false;
                        this.GridParameter[1, i].Style.BackColor = Color.White;
                        var comboBoxCell = this.GridParameter[1, i] as DataGridViewComboBoxCell;
                        if (comboBoxCell != null)
                        {
                            comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                        }
                    }

                    // 停止時アナログ出力
                    string analogOutputAtStop = this.FindRowValueForIdentifier(AnalogPulseIOConstants.ANALOGOUTPUTATSTOP);
                    // Dependent rows are found by position, as the rows directly after the switch
                    // row. Changing the order of the elements under a category changes which rows
                    // these blocks toggle.
                    if (analogOutputAtStop != null)
                    {
                        int index = this.FindRowIndexForIdentifier(AnalogPulseIOConstants.ANALOGOUTPUTATSTOP);
                        // This switch works the other way round from the others: "0" makes the
                        // following row editable and "1" greys it.
                        if (analogOutputAtStop.ToString() == "0")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = false;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.White;
                        }
                        else if (analogOutputAtStop.ToString() == "1")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = true;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.LightGray;
                        }
                    }

                    // オフセット・ゲイン処理
                    string offsetGainProcess = this.FindRowValueForIdentifier(AnalogPulseIOConstants.OFFSETGAINPROCESS);
                    if (offsetGainProcess != null)
                    {
                        // Offset and gain switch: "0" greys the two rows after it and "1" enables
                        // them. Example: a switch in row 5 toggles rows 6 and 7.
                        int index = this.FindRowIndexForIdentifier(AnalogPulseIOConstants.OFFSETGAINPROCESS);
                        if (offsetGainProcess.ToString() == "0")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = true;
                            this.GridParameter.Rows[index + 2].ReadOnly = true;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.LightGray;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.LightGray;
                        }
                        else if (offsetGainProcess.ToString() == "1")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = false;
                            this.GridParameter.Rows[index + 2].ReadOnly = false;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.White;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.White;
                        }
                    }

                    // スケーリング変換方式
                    string scaleConversion = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_ScaleConversion");
                    // Scale conversion, and output clipping below, follow the same two-row
                    // pattern.
                    if (scaleConversion != null)
                    {
                        int index = this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_ScaleConversion");
                        if (scaleConversion.ToString() == "0")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = true;
                            this.GridParameter.Rows[index + 2].ReadOnly = true;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.LightGray;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.LightGray;
                        }
                        else if (scaleConversion.ToString() == "1")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = false;
                            this.GridParameter.Rows[index + 2].ReadOnly = false;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.White;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.White;
                        }
                    }

                    // 上下限出力クリッピング
                    string outputClipping = this.FindRowValueForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPING);
                    if (outputClipping != null)
                    {
                        int index = this.FindRowIndexForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPING);
                        if (outputClipping.ToString() == "0")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = true;
                            this.GridParameter.Rows[index + 2].ReadOnly = true;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.LightGray;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.LightGray;
                        }
                        else if (outputClipping.ToString() == "1")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = false;
                            this.GridParameter.Rows[index + 2].ReadOnly = false;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.White;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.White;
                        }
                    }
                }
            }

            // 変換処理方式
            string conversionProcess = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_ConversionProcess");
            // Conversion-process switch, on the same scheme as the output-process block but with
            // its own dependent switches. It runs second, so when its value is "0" or "1" it
            // overwrites every row state the first block set.
            if (conversionProcess != null)
            {
                if (conversionProcess.ToString() == "0")
                {
                    // 変換処理無効時は全項目を編集不可にする
                    for (int i = 1; i < this.GridParameter.RowCount; i++)
                    {
                        this.GridParameter.Rows[i].ReadOnly = true;
                        this.GridParameter[1, i].Style.BackColor = Color.LightGray;
                        var comboBoxCell = this.GridParameter[1, i] as DataGridViewComboBoxCell;
                        if (comboBoxCell != null)
                        {
                            comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        }
                    }
                }
                else if (conversionProcess.ToString() == "1")
                {
                    // 変換処理有効時は全項目を編集可能にする
                    for (int i = 1; i < this.GridParameter.RowCount; i++)
                    {
                        this.GridParameter.Rows[i].ReadOnly = false;
                        this.GridParameter[1, i].Style.BackColor = Color.White;
                        var comboBoxCell = this.GridParameter[1, i] as DataGridViewComboBoxCell;
                        if (comboBoxCell != null)
                        {
                            comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                        }
                    }

                    // 平均値処理方式
                    string averagingProcess = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_AveragingProcess");
                    if (averagingProcess != null)
                    {
                        int index = this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_AveragingProcess");
                        // Averaging switch: "0" greys the next row, and any other value enables
                        // it.
                        if (averagingProcess.ToString() == "0")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = true;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.LightGray;
                        }
                        else
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = false;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.White;
                        }
                    }

                    // オフセット・ゲイン処理
                    string offsetGainProcess = this.FindRowValueForIdentifier(AnalogPulseIOConstants.OFFSETGAINPROCESS);
                    if (offsetGainProcess != null)
                    {
                        int index = this.FindRowIndexForIdentifier(AnalogPulseIOConstants.OFFSETGAINPROCESS);
                        if (offsetGainProcess.ToString() == "0")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = true;
                            this.GridParameter.Rows[index + 2].ReadOnly = true;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.LightGray;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.LightGray;
                        }
                        else if (offsetGainProcess.ToString() == "1")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = false;
                            this.GridParameter.Rows[index + 2].ReadOnly = false;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.White;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.White;
                        }
                    }

                    // スケーリング変換方式
                    string scaleConversion = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_ScaleConversion");
                    if (scaleConversion != null)
                    {
                        int index = this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_ScaleConversion");
                        if (scaleConversion.ToString() == "0")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = true;
                            this.GridParameter.Rows[index + 2].ReadOnly = true;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.LightGray;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.LightGray;
                        }
                        else if (scaleConversion.ToString() == "1")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = false;
                            this.GridParameter.Rows[index + 2].ReadOnly = false;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.White;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.White;
                        }
                    }

                    // 上下限警報出力方式
                    string limitComparison = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_UpperAndLowerLimitComparison");
                    if (limitComparison != null)
                    {
                        int index = this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperAndLowerLimitComparison");
                        // Limit comparison switch: "0" greys the four rows after it, and "1"
                        // enables all four.
                        if (limitComparison.ToString() == "0")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = true;
                            this.GridParameter.Rows[index + 2].ReadOnly = true;
                            this.GridParameter.Rows[index + 3].ReadOnly = true;
                            this.GridParameter.Rows[index + 4].ReadOnly = true;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.LightGray;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.LightGray;
                            this.GridParameter[1, index + 3].Style.BackColor = Color.LightGray;
                            this.GridParameter[1, index + 4].Style.BackColor = Color.LightGray;
                        }
                        else if (limitComparison.ToString() == "1")
                        {
                            this.GridParameter.Rows[index + 1].ReadOnly = false;
                            this.GridParameter.Rows[index + 2].ReadOnly = false;
                            this.GridParameter.Rows[index + 3].ReadOnly = false;
                            this.GridParameter.Rows[index + 4].ReadOnly = false;
                            this.GridParameter[1, index + 1].Style.BackColor = Color.White;
                            this.GridParameter[1, index + 2].Style.BackColor = Color.White;
                            this.GridParameter[1, index + 3].Style.BackColor = Color.White;
                            this.GridParameter[1, index + 4].Style.BackColor = Color.White;
                        }
                    }

                    // レンジ設定
                    string rangeSetting = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_RangeSetting");
                    // Range setting. Unlike the other switches, its dependent rows are the fixed
                    // positions 16 and 17, whatever row the switch itself is in.
                    if (rangeSetting != null)
                    {
                        int rangeRowIndex = 16;
                        var rangeComboBoxCell = this.GridParameter[1, rangeRowIndex] as DataGridViewComboBoxCell;
                        // Values "4" and "6" enable row 16 and leave row 17 to the
                        // disconnection-detection switch; any other value greys both rows and
                        // removes their drop-down arrows.
                        if (rangeSetting.ToString() == "4" || rangeSetting.ToString() == "6")
                        {
                            this.GridParameter.Rows[rangeRowIndex].ReadOnly = false;
                            this.GridParameter[1, rangeRowIndex].Style.BackColor = Color.White;
                            if (rangeComboBoxCell != null)
                            {
                                rangeComboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                            }

                            // 断線検出
                            string disconnectionDetection = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_DisconnectionDetection");
                            if (disconnectionDetection != null)
                            {
                                var nextComboBoxCell = this.GridParameter[1, rangeRowIndex + 1] as DataGridViewComboBoxCell;
                                // Disconnection detection: "0" greys row 17 and "1" enables it,
                                // and the drop-down arrow is removed or restored with it.
                                if (disconnectionDetection.ToString() == "0")
                                {
                                    this.GridParameter.Rows[rangeRowIndex + 1].ReadOnly = true;
                                    this.GridParameter[1, rangeRowIndex + 1].Style.BackColor = Color.LightGray;
                                    if (nextComboBoxCell != null)
                                    {
                                        nextComboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                                    }
                                }
                                else if (disconnectionDetection.ToString() == "1")
                                {
                                    this.GridParameter.Rows[rangeRowIndex + 1].ReadOnly = false;
                                    this.GridParameter[1, rangeRowIndex + 1].Style.BackColor = Color.White;
                                    if (nextComboBoxCell != null)
                                    {
                                        nextComboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.GridParameter.Rows[rangeRowIndex].ReadOnly = true;
                            this.GridParameter.Rows[rangeRowIndex + 1].ReadOnly = true;
                            this.GridParameter[1, rangeRowIndex].Style.BackColor = Color.LightGray;
                            this.GridParameter[1, rangeRowIndex + 1].Style.BackColor = Color.LightGray;
                            if (rangeComboBoxCell != null)
                            {
                                rangeComboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            }

                            var nextComboBoxCell = this.GridParameter[1, rangeRowIndex + 1] as DataGridViewComboBoxCell;
                            if (nextComboBoxCell != null)
                            {
                                nextComboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            }
                        }
                    }
                }
            }

            // 編集不可のテキストボックスのエラーを消去する
            for (int i = 1; i < this.GridParameter.RowCount; i++)
            {
                // Final pass: read-only text cells lose their error text, so a row greyed out by a
                // switch shows no stale error and does not bring one back if a later switch change
                // makes it editable again.
                var textBoxCell = this.GridParameter[1, i] as DataGridViewTextBoxCell;
                if (textBoxCell != null && this.GridParameter.Rows[i].ReadOnly && !textBoxCell.ErrorText.Equals(string.Empty))
                {
                    textBoxCell.ErrorText = string.Empty;
                }
            }
        }

        /// <summary>
        /// Updates connector value.
        /// </summary>
        /// <param name="connector">
        /// The connector.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="val">
        /// The val.
        /// </param>
        /// <param name="selectTreeNode">
        /// The tree view selected node.
        /// </param>
        /// <param name="editingCell">
        /// The editing cell.
        /// </param>
        private void UpdateConnectorValue(IConnector connector, IParameter parameter, object key, object val, TreeNode selectTreeNode, DataGridViewCell editingCell)
        {
            // A combo change may flip switches, so row states are recomputed and every editable
            // text cell is checked again before anything is written.
            if(editingCell.EditType == typeof(DataGridViewComboBoxEditingControl))
            {
                this.ChangeGridCellEnabled();
                // CheckTextBoxCell re-runs the range and cross-field checks on each editable text
                // row using the text shown, setting or clearing ErrorText; it writes no values.
                this.CheckTextBoxCell();
            }

            string error, category;
            // Limit cross-check. It runs when the edited row's identifier does not contain
            // "LimitComparisonON" and a limit comparison row exists. It recomputes the error texts
            // on the upper OFF, lower OFF and lower ON cells from the current grid values, so an
            // error removed by editing a neighbouring value is cleared here too.
            if (!((IDataElement)this.GridParameter.Rows[editingCell.RowIndex].Tag).Identifier.Contains("LimitComparisonON")
                && this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperAndLowerLimitComparison") != -1)
            {
                long upperLimitOnLevel;
                long upperLimitOfFLevel;
                long lowerLimitOnLevel;
                long lowerLimitOfFLevel;


                string upperLimitOnLevelCell = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel");
                string upperLimitOfFLevelCell = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel");
                string lowerLimitOnLevelCell = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel");
                string lowerLimitOfFLevelCell = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel");

                // FindRowIndexForIdentifier gives -1 for a missing level row, and indexing row -1
                // throws ArgumentOutOfRangeException, so this block needs all four level rows to
                // be present along with the switch row.
                DataGridViewCell upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                DataGridViewCell upperLimitOfFLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                DataGridViewCell lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                DataGridViewCell lowerLimitOfFLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];

                long gridMaxValue;
                long gridMinValue;
                // Bound selection. With scale conversion at "0" or an output-process row present,
                // the value in row 1 picks the window: "4" or "6" give -640 to 26240, and "1", "3"
                // or "5" give -640 to 32640. Otherwise the window is -32768 to 32767. Only the
                // upper end is tightened below.
                if ((this.FindRowValueForIdentifier("ExUnitCfgPrm_t_ScaleConversion").Equals("0") || this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_OutputProcess") != -1) 
                    && (Convert.ToString(this.GridParameter[1, 1].Value) == "4" || Convert.ToString(this.GridParameter[1, 1].Value) == "6"))
                {
                    gridMinValue = -640;
                    gridMaxValue = 26240;
                }
                else if ((this.FindRowValueForIdentifier("ExUnitCfgPrm_t_ScaleConversion").Equals("0") || this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_OutputProcess") != -1) 
                    && (Convert.ToString(this.GridParameter[1, 1].Value) == "1" || Convert.ToString(this.GridParameter[1, 1].Value) == "3"
                    || Convert.ToString(this.GridParameter[1, 1].Value) == "5"))
                {
                    gridMinValue = -640;
                    gridMaxValue = 32640;
                }
                else
                {
                    gridMaxValue = 32767;
                    gridMinValue = -32768;
                }

                // 引数からUpperLimitONが取れれば、UpperLimitOFFと比較する
                if (long.TryParse(upperLimitOnLevelCell, out upperLimitOnLevel) && long.TryParse(upperLimitOfFLevelCell, out upperLimitOfFLevel) && upperLimitOnLevel < upperLimitOfFLevel)
                {
                    // Upper ON below upper OFF is an error reported on the OFF cell. Example: ON
                    // 100 and OFF 200 with an upper end of 32767 give a message range of the lower
                    // end to 100.
                    if (gridMaxValue > upperLimitOnLevel)
                    {
                        gridMaxValue = upperLimitOnLevel;
                    }
                    upperLimitOfFLevelGrid.ErrorText = Resources.UpperLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, gridMinValue.ToString(), gridMaxValue.ToString());
                }
                else
                {
                    // Clearing removes the whole error text if it contains this message, including
                    // any other part joined to it with a newline.
                    upperLimitOfFLevelGrid.ErrorText = this.ClearErrorText(upperLimitOfFLevelGrid.ErrorText, Resources.UpperLimitComparisonError);
                }

                // 引数からUpperLimitONとlowerLimitOfFLevelCellが取れれば、UpperLimitOFFをlowerLimitOfFLevelCellと比較する
                if (long.TryParse(upperLimitOfFLevelCell, out upperLimitOfFLevel) && long.TryParse(lowerLimitOfFLevelCell, out lowerLimitOfFLevel)
                    && upperLimitOfFLevel <= lowerLimitOfFLevel)
                {
                    // Upper OFF must be greater than lower OFF; otherwise the lower OFF cell gets
                    // the error, with its upper end set to upper OFF minus 1. Example: upper OFF
                    // 50 and lower OFF 60 give 49.
                    if (gridMaxValue > upperLimitOfFLevel - 1)
                    {
                        gridMaxValue = upperLimitOfFLevel - 1;
                    }
                    lowerLimitOfFLevelGrid.ErrorText = Resources.UpperLimitComparisonOFFError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, gridMinValue.ToString(), gridMaxValue.ToString());
                }
                else
                {
                    lowerLimitOfFLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOfFLevelGrid.ErrorText, Resources.UpperLimitComparisonOFFError);
                }

                // lowerLimitONLevelCellとlowerLimitOfFLevelCellが取れれば、lowerLimitONLevelをlowerLimitOfFLevelCellと比較する
                if (long.TryParse(lowerLimitOnLevelCell, out lowerLimitOnLevel) && long.TryParse(lowerLimitOfFLevelCell, out lowerLimitOfFLevel) && lowerLimitOnLevel > lowerLimitOfFLevel)
                {
                    // Lower ON above lower OFF is an error on the lower ON cell, with its upper
                    // end set to lower OFF. Together the three checks keep lower ON <= lower OFF <
                    // upper OFF <= upper ON.
                    if (gridMaxValue > lowerLimitOfFLevel)
                    {
                        gridMaxValue = lowerLimitOfFLevel;
                    }
                    lowerLimitOnLevelGrid.ErrorText = Resources.LowerLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, gridMinValue.ToString(), gridMaxValue.ToString());
                }
                else
                {
                    lowerLimitOnLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOnLevelGrid.ErrorText, Resources.LowerLimitComparisonError);
                }
            }
            // Any error on an editable row under the selected category, matched by IsErrorText on
            // the node's Text, stops the write-back and shows the warning; the out values are not
            // used here.
            if(this.IsErrorText(this.CategoryTree.SelectedNode.Text, out error, out category))
            {
                // 処理を終了する ※ツリービューでのエラー対象の選択、エラー対象の値からの処理呼出によりここを通ってくるため
                this.WarningPanal.Visible = true;
                return;
            }
            else
            {
                this.WarningPanal.Visible = false;
            }
            // Every row with a value is collected, not only the edited one, so a single change
            // writes the whole category back.
            this.saveChannelList.Clear();
            foreach (DataGridViewRow row in this.GridParameter.Rows)
            {
                // Rows with a null value are skipped; SaveDicData turns the other values into
                // strings with Convert.ToString.
                if(row.Cells[1].Value == null)
                {
                    // データが取れなかったならスルーする
                    continue;
                }

                this.saveChannelList.Add(this.SaveDicData(row));
            }
            if (this.saveChannelList != null)
            {
                // Each entry is matched by its full identifier inside the subtree of the selected
                // node's element, which is taken from the parameter's top-level sub-elements.
                foreach (var channel in this.saveChannelList)
                {
                    // returns child node of update target
                    var dataElement = this.FindElementForIdentifier(parameter.SubElements[((IDataElement)selectTreeNode.Tag).Identifier].SubElements, channel["ParameterKey"]);

                    if (dataElement != null)
                    {
                        var channelValue = channel["ClmValue"];
                        long result;
                        // Only values that parse as long are written, and combo index strings such
                        // as "1" qualify. Text that does not parse, such as an empty string,
                        // leaves the element unchanged. Example: "-640" is written and "12a" is
                        // skipped.
                        if (long.TryParse(channelValue, out result))
                        {
                            dataElement.Value = channel["ClmValue"];
                        }
                        else
                        {
                            // Value == ""
                            continue;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Copy button click
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void CopyButtonClick(object sender, EventArgs e)
        {
            // Copying is refused while an editable row of the selected category has error text;
            // the warning is built from both out values.
            string error, category;
            if (this.IsErrorText(this.CategoryTree.SelectedNode.Text, out category, out error))
            {
                string message = String.Format(Resources.MSG_HSC_COPY_ERROR, category,
                    error);
                DisplayMessage.Warning(message);
            }
            else
            {
                // Copies the element values, not the grid text, of the direct leaf children of the
                // selected category; deeper levels are not included.
                IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId);

                if (connector != null && connector.HostParameterSet.Contains(this.PARAMETERID))
                {
                    IParameter parameter = connector.HostParameterSet.GetParameter(this.PARAMETERID);

                    // Get getting lower data
                    var element = parameter.SubElements[((IDataElement)this.CategoryTree.SelectedNode.Tag).Identifier];

                    // The list is cleared only after the connector and parameter checks pass, so a
                    // copy that cannot run keeps the earlier list.
                    this.copyChannelList.Clear();
                    foreach (IDataElement subElement in element.SubElements)
                    {
                        if (!subElement.HasSubElements)
                        {
                            // Each entry is keyed on the identifier with its digits removed (see
                            // CreateDicData), so paste can match the same setting in another
                            // category.
                            this.copyChannelList.Add(this.CreateDicData(subElement));
                        }
                    }

                    // Paste is enabled after each copy that got this far.
                    this.PasteButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The is error text.
        /// </summary>
        /// <param name="ch">
        /// The ch.
        /// </param>
        /// <param name="cat">
        /// The cat.
        /// </param>
        /// <param name="param">
        /// The param.
        /// </param>
        /// <returns>
        /// The is error text.
        /// </returns>
        private bool IsErrorText(string ch, out string cat, out string param)
        {
            // Scans the rows in order and reports the first editable row whose tree path contains
            // ch and whose value cell has error text; read-only rows are ignored. Returns the
            // category node's Text and the row's parameter name.
            for (int i = 0; i < this.GridParameter.RowCount; i++)
            {
                // Substring match on the path, so ch also matches categories whose text merely
                // contains it. Every row needs a column 3 value, and CreateGridRow sets one for
                // each row it adds.
                if (this.GridParameter.Rows[i].Cells[3].Value.ToString().IndexOf(ch) > -1)
                {
                    if (!string.IsNullOrEmpty(this.GridParameter.Rows[i].Cells[1].ErrorText) && !this.GridParameter.Rows[i].ReadOnly)
                    {
                        // The category is found again from the row's full path through
                        // FindNodeAtFullPath.
                        cat = this.FindNodeAtFullPath(this.GridParameter.Rows[i].Cells[3].Value.ToString(), this.CategoryTree.Nodes).Text;
                        param = this.GridParameter.Rows[i].Cells[0].Value.ToString();
                        return true;
                    }
                }
            }

            // With no error found, both outputs are empty strings.
            cat = string.Empty;
            param = string.Empty;
            return false;
        }

        /// <summary>
        /// Create dictionary structure
        /// </summary>
        /// <param name="row">data of lower element of selected node.</param>
        /// <returns>Dictionary type data.</returns>
        private Dictionary<string, string> CreateDicData(IDataElement row)
        {
            // Removes every digit, together with any run of '^' just before it, from the
            // identifier. Example: "AI^3Gain12" becomes "AIGain". Identifiers that differ only in
            // such digits then compare equal, which lets paste match entries across categories.
            string parameterKey = Regex.Replace(row.Identifier, @"\^*\d", string.Empty);
            var dictionary = new Dictionary<string, string>
            {
                { "ClmParameter", row.VisibleName },
                { "ClmValue", row.Value },
                { "ParameterKey", parameterKey }
            };
            return dictionary;
        }

        /// <summary>
        /// Create data_dictionary structure
        /// </summary>
        /// <param name="row">data of lower element of selected node.</param>
        /// <returns>Dictionary type data.</returns>
        private Dictionary<string, string> SaveDicData(DataGridViewRow row)
        {
            // Snapshot of one grid row for write-back: name, value and the full identifier (not
            // stripped), each made a string by Convert.ToString, which gives an empty string for
            // null.
            var dictionary = new Dictionary<string, string>
            {
                { "ClmParameter", Convert.ToString(row.Cells[0].Value) },
                { "ClmValue", Convert.ToString(row.Cells[1].Value) },
                { "ParameterKey", Convert.ToString(row.Cells[2].Value) }
            };
            return dictionary;
        }

        /// <summary>
        /// エラーテキストの置換を行います。
        /// </summary>
        /// <param name="cellErrorText">変更対象のエラーテキスト。</param>
        /// <param name="errorText">除外するエラーテキスト。</param>
        /// <returns>置換後の文字列。</returns>
        private string ClearErrorText(string cellErrorText, string errorText)
        {
            // Removes the whole text when it contains errorText, not just that part. Example:
            // "range\nlimit" with errorText "limit" becomes empty.
            if (cellErrorText.Contains(errorText))
            {
                return string.Empty;
            }

            return cellErrorText;
        }

        /// <summary>
        /// Paste button click
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void PasteButtonClick(object sender, EventArgs e)
        {
            // Writes the copied values straight into the elements of the selected category, then
            // rebuilds the grid from those elements. No range or cross-field check is applied to
            // pasted values.
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, true);

            if (connector != null && connector.HostParameterSet.Contains(this.PARAMETERID))
            {
                IParameter parameter = connector.HostParameterSet.GetParameter(this.PARAMETERID);

                // Get getting lower data
                var element = parameter.SubElements[((IDataElement)this.CategoryTree.SelectedNode.Tag).Identifier];

                // Get pasting lower data
                foreach (IDataElement subElement in element.SubElements)
                {
                    // Only direct leaf children receive values, matching what CopyButtonClick
                    // collects.
                    if (!subElement.HasSubElements)
                    {
                        foreach (var data in this.copyChannelList)
                        {
                            // Both sides are compared with digits stripped, and the first copied
                            // entry with the same key wins. If two children strip to the same key,
                            // both get that entry's value.
                            string parameterKey = Regex.Replace(subElement.Identifier, @"\^*\d", string.Empty);
                            if (parameterKey == data["ParameterKey"])
                            {
                                subElement.Value = data["ClmValue"];
                                break;
                            }
                        }
                    }
                }

                // create the data row
                this.GridParameter.Rows.Clear();

                // Grid initialized with pasted data
                this.parameterLoad = true;
                // The rebuild runs under parameterLoad, so pasted values are not pushed back
                // through the grid; the copy list is kept for further pastes.
                this.CreateGridRows(parameter.SubElements, this.CategoryTree.SelectedNode);
                this.parameterLoad = false;
            }
        }

        /// <summary>
        /// The grid parameter_ cell click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void GridParameterCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row (index -1) do nothing.
            if (e.RowIndex == -1)
            {
            }
            else
            {
                // Current cell
                var dataGridViewCell = this.GridParameter[e.ColumnIndex, e.RowIndex];

                // Read-only combo cells are not opened.
                if (dataGridViewCell is DataGridViewComboBoxCell && dataGridViewCell.ReadOnly)
                {
                    return;
                }

                // Is it drop-down if combobox column
                if (this.GridParameter.Columns[e.ColumnIndex].Name == "ClmValue" && this.GridParameter[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell)
                {
                    // Move to edit mode
                    this.GridParameter.BeginEdit(true);

                    // Generate a drop-down list
                    DataGridViewComboBoxEditingControl comboBox =
                        this.GridParameter.EditingControl as DataGridViewComboBoxEditingControl;

                    // Opens the list on the first click. The editing control here is the combo
                    // editor that BeginEdit has just created.
                    comboBox.DroppedDown = true;
                }

            }
        }

        /// <summary>
        /// The cell end edit.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The value column "value" is all columns in the case that value the column it does not matter
            if (((DataGridView)sender).CurrentCellAddress.X != 1)
            {
                // Runs on both CellLeave and CellEndEdit, and acts only on the value column.
                return;
            }

            var dataGridViewCell = this.GridParameter[((DataGridView)sender).CurrentCellAddress.X, ((DataGridView)sender).CurrentCellAddress.Y];

            // If it has been changed to combo box returned
            if (sender is DataGridView && ((IDataElement)this.GridParameter.Rows[e.RowIndex].Tag).IsRangeType)
            {
                try
                {
                    // Range-type values return to string form after editing, since CellBeginEdit
                    // turned them into longs. A null value throws, and the exception is ignored.
                    dataGridViewCell.Value = dataGridViewCell.Value.ToString();
                }
                catch (Exception exception)
                {
                    /* 処理無し */
                }
            }
        }

        /// <summary>
        /// The cell begin edit.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The value column "value" is all columns in the case that value the column it does not matter
            if (((DataGridView)sender).CurrentCellAddress.X != 1)
            {
                // Before a range-type value is edited it is turned into a long, so the editor
                // starts from the number. Text that does not parse, or a null value, stays
                // unchanged because the exception is ignored.
                return;
            }

            var dataGridViewCell = this.GridParameter[((DataGridView)sender).CurrentCellAddress.X, ((DataGridView)sender).CurrentCellAddress.Y];

            string unit = this.GridParameter[((DataGridView)sender).CurrentCellAddress.X + 1, ((DataGridView)sender).CurrentCellAddress.Y].Value.ToString() ?? string.Empty;

            // If it has been changed to combo box returned
            if (sender is DataGridView && ((IDataElement)this.GridParameter.Rows[e.RowIndex].Tag).IsRangeType)
            {
                try
                {
                    dataGridViewCell.Value = Convert.ToInt64(dataGridViewCell.Value.ToString());
                }
                catch (Exception exception)
                {
                    /* 処理無し */
                }
            }

        }

        /// <summary>
        /// CategoryTreeNodeMouseClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CategoryTreeNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The button is kept for CategoryTreeAfterSelect, which rebuilds the grid after a left
            // click or a selection made by keyboard or by code.
            this.treeClickButton = e.Button;
            // Right click: both menu items start disabled and are enabled again only on category
            // nodes, which carry the shortcut menu.
            if (this.treeClickButton == MouseButtons.Right)
            {
                this.MenuCopy.Enabled = false;
                this.MenuPaste.Enabled = false;

                if (e.Node.ContextMenuStrip != null)
                {
                    // Setting the selection from code raises AfterSelect with an action other than
                    // ByMouse when the selection changes, so the grid is rebuilt for this node
                    // before its row count is checked.
                    this.CategoryTree.SelectedNode = e.Node;

                    // top layer does not copy data
                    if (this.GridParameter.Rows.Count > 0)
                    {
                        // Copy needs rows in the grid.
                        this.MenuCopy.Enabled = true;
                    }

                    if (this.copyChannelList != null && this.copyChannelList.Count > 0)
                    {
                        this.MenuPaste.Enabled = true;
                    }
                    // The menu opens at the click position in tree coordinates.
                    e.Node.ContextMenuStrip.Show(this.CategoryTree, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// CategoryTreeAfterSelect
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CategoryTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            // Action to mouse left-click
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId);

            // gets pwm parameters
            IParameter parameter = connector.HostParameterSet.GetParameter(PARAMETERID);

            // A left click rebuilds the grid, and so does a selection made by keyboard or by code.
            // A selection by mouse with any other recorded button keeps the grid's rows.
            if (this.treeClickButton == MouseButtons.Left || e.Action != TreeViewAction.ByMouse)
            {
                // Rebuild under parameterLoad: the rows are cleared, the warning is hidden, and
                // the grid is refilled from the node's elements unless the node is the top node.
                this.parameterLoad = true;
                this.WarningPanal.Visible = false;

                this.GridParameter.Rows.Clear();

                // This process does not work if 
                // the first layer is selected
                if (!e.Node.Name.Equals(ParameterNodeName))
                {
                    // Add data grid view
                    this.CreateGridRows(parameter.SubElements, e.Node);
                    this.CopyButton.Enabled = true;
                    if (this.copyChannelList != null && this.copyChannelList.Count > 0)
                    {
                        this.PasteButton.Enabled = true;
                    }
                }
                else
                {
                    this.CopyButton.Enabled = false;
                    this.PasteButton.Enabled = false;
                }
                this.parameterLoad = false;
            }

            // Resets the colours of the node highlighted when the tree last lost focus.
            // previousSelectedNode itself is not changed here.
            if (this.previousSelectedNode != null)
            {
                this.previousSelectedNode.BackColor = this.CategoryTree.BackColor;
                this.previousSelectedNode.ForeColor = this.CategoryTree.ForeColor;
            }

        }

        /// <summary>
        /// MenuCopyClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuCopyClick(object sender, EventArgs e)
        {
            // Enables the copy button first, then checks for errors itself; if there are none,
            // CopyButtonClick checks again and copies.
            this.CopyButton.Enabled = true;
            string error, category;
            if (this.IsErrorText(this.CategoryTree.SelectedNode.Text, out category, out error))
            {
                string message = String.Format(Resources.MSG_HSC_COPY_ERROR, category,
                    error);
                DisplayMessage.Warning(message);
            }
            else
                this.CopyButtonClick(sender, e);
        }

        /// <summary>
        /// MenuPasteClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuPasteClick(object sender, EventArgs e)
        {
            // Enables both buttons and pastes. PasteButtonClick does not test the copy list, so an
            // empty list changes no values but the grid is still rebuilt.
            this.CopyButton.Enabled = true;
            this.PasteButton.Enabled = true;
            this.PasteButtonClick(sender, e);
        }

        /// <summary>
        /// グリッドを編集した際の入力チェック処理。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト。</param>
        /// <param name="e">イベント発生オブジェクトの情報。</param>
        private void GridParameterCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Validation for a typed value. It never sets e.Cancel: problems are stored as
            // ErrorText on this cell or on related cells, the value is still committed, and the
            // write-back is then held back by IsErrorText in UpdateConnectorValue.
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId);

            if (connector == null || !connector.HostParameterSet.Contains(this.PARAMETERID))
            {
                return;
            }

            IParameter parameter = connector.HostParameterSet.GetParameter(this.PARAMETERID);

            // Only value-column edits made outside reloads and rebuilds are checked.
            if (!(!this.flgReload && e.ColumnIndex == 1) || this.parameterLoad)
            {
                return;
            }

            var valueCell = this.GridParameter[e.ColumnIndex, e.RowIndex];

            // Hidden rows, read-only rows and rows without a tree path are not checked.
            if (!valueCell.Visible || valueCell.ReadOnly || this.GridParameter[3, e.RowIndex].Value == null)
            {
                return;
            }

            // 編集対象の値がテキストボックスの場合のみバリデーションチェックを実施する
            if (valueCell.EditType != typeof(DataGridViewTextBoxEditingControl))
            {
                // Combo rows are skipped, since their choices come from a fixed list.
                return;
            }

            // A null formatted value is let through without a message when the row's default is
            // empty.
            if (e.FormattedValue == null && string.IsNullOrEmpty(this.GridParameter[4, e.RowIndex].Value.ToString()))
            {
                return;
            }

            // An empty entry is marked with MESSAGE_ERROR_INPUT_NUMBER_HANKAKU and nothing else is
            // checked.
            if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
            {
                valueCell.ErrorText = Resources.MESSAGE_ERROR_INPUT_NUMBER_HANKAKU;
                return;
            }

            // Starting bounds come from the hidden MinValue and MaxValue cells. Convert.ToInt64
            // gives 0 for an empty cell, so a row without bounds starts at 0 to 0 until a rule
            // below replaces them.
            long minValue = Convert.ToInt64(this.GridParameter[5, e.RowIndex]?.Value);
            long maxValue = Convert.ToInt64(this.GridParameter[6, e.RowIndex]?.Value);

            long scaleConversionMaxValue;
            long scaleConversionMinValue;
            long upperAndLowerOutputClippingUpperLimit;
            long upperAndLowerOutputClippingLowerLimit;

            // スケーリング変換機能で使用するMAX値
            string scaleConversionMaxValueString = this.FindRowValueForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE);
            // スケーリング変換機能で使用するMIN値
            string scaleConversionMinValueString = this.FindRowValueForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE);

            // 上刺し出力クリッピング機能で使用する上限値
            string upperAndLowerOutputClippingUpperLimitString = this.FindRowValueForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMIT);
            // 上下刺し出力クリッピング機能で使用する下限値
            string upperAndLowerOutputClippingLowerLimitString = this.FindRowValueForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGLOWERLIMIT);

            long upperLimitOnLevel;
            long upperLimitOfFLevel;
            long lowerLimitOnLevel;
            long lowerLimitOfFLevel;

            // 上下限警報出力機能で使用する入力上限ON値
            string upperLimitOnLevelString = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel");
            // 上下限警報出力機能で使用する入力上限OFF値
            string upperLimitOfFLevelString = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel");
            // 上下限警報出力機能で使用する入力下限ON値
            string lowerLimitOnLevelString = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel");
            // 上下限警報出力機能で使用する入力下限OFF値
            string lowerLimitOfFLevelString = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel");

            // 平均値処理方式
            string averageMode = Convert.ToString(this.FindRowValueForIdentifier("ExUnitCfgPrm_t_AveragingProcess"));
            // スケーリング変換方式
            string scaleConversionMode = Convert.ToString(this.FindRowValueForIdentifier("ExUnitCfgPrm_t_ScaleConversion"));
            // 上下限警報出力方式
            string upperLowerLimitComparisonMode = Convert.ToString(this.FindRowValueForIdentifier("ExUnitCfgPrm_t_UpperAndLowerLimitComparison"));

            // The row's element must implement IDataElement2 for this cast.
            IDataElement2 element2 = (IDataElement2)this.GridParameter.Rows[e.RowIndex].Tag;

            // 入力チェック
            var validString = e.FormattedValue.ToString();
            string validatedString = string.Empty;
            // Character filter: each character must be a digit, except a '-' in first place.
            // validatedString has exactly i characters when character i is added, so Insert(i,
            // ...) appends. Example: "-120" passes whole, "1.5" stops at '.' and gets
            // MESSAGE_ERROR_INPUT_NUMBER_SEISU because the full text parses as a double, and "12a"
            // gets MESSAGE_ERROR_INPUT_NUMBER_HANKAKU.
            for (var i = 0; i < validString.Length; i++)
            {
                long valueCheck;
                if (long.TryParse(validString.Substring(i, 1), out valueCheck) ||
                    (i == 0 && validString.Substring(0, 1) == "-"))
                {
                    validatedString = validatedString.Insert(i, validString.Substring(i, 1));
                }
                else
                {
                    double doubleValue;
                    if (double.TryParse(validString, out doubleValue))
                    {
                        valueCell.ErrorText = Resources.MESSAGE_ERROR_INPUT_NUMBER_SEISU;
                        return;
                    }

                    valueCell.ErrorText = Resources.MESSAGE_ERROR_INPUT_NUMBER_HANKAKU;
                    return;
                }
            }

            // The text is numeric in form, so an earlier format error on this cell is cleared
            // before the range rules run.
            valueCell.ErrorText = string.Empty;

            // Row 1's value replaces the starting bounds: "4" or "6" give -640 to 26240, and "1",
            // "3" or "5" give -640 to 32640. The rules below run in order, and the last one that
            // matches the identifier decides.
            if (Convert.ToString(this.GridParameter[1, 1].Value) == "4" || Convert.ToString(this.GridParameter[1, 1].Value) == "6")
            {
                minValue = -640;
                maxValue = 26240;
            }
            else if (Convert.ToString(this.GridParameter[1, 1].Value) == "1" || Convert.ToString(this.GridParameter[1, 1].Value) == "3"
                || Convert.ToString(this.GridParameter[1, 1].Value) == "5")
            {
                minValue = -640;
                maxValue = 32640;
            }

            // Averaging constant: its bounds follow row 2's value. Example: "2" gives 1 to 1500,
            // and any value other than "1", "2" or "3" leaves 0 to 4294967295.
            if (((IDataElement2)element2).Identifier.Equals("ExUnitCfgPrm_t_AverageConstant"))
            {
                minValue = 0;
                maxValue = 4294967295;
                averageMode = Convert.ToString(this.GridParameter[1, 2].Value);
                if(averageMode == "1")
                {
                    minValue = 2;
                    maxValue = 60000;
                }
                else if (averageMode == "2")
                {
                    minValue = 1;
                    maxValue = 1500;
                }
                else if (averageMode == "3")
                {
                    minValue = 2;
                    maxValue = 2000;
                }
            }
            // Offset and gain have fixed ranges, -3000 to 3000 and 9000 to 11000.
            if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.OFFSETVALUE))
            {
                minValue = -3000;
                maxValue = 3000;
            }
            if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.GAINVALUE))
            {
                minValue = 9000;
                maxValue = 11000;
            }
            // Bounds for the value at stop. With row 2 at "0", a row 1 value of "4" or "6" gives 0
            // to 25600, "1", "3" or "5" gives 0 to 32640, and anything else gives -32640 to 32640.
            // Any other row 2 value gives -32640 to 32640.
            if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.OUTPUTVALUEATSTOP))
            {
                if (Convert.ToString(this.GridParameter[1, 2].Value) == "0")
                {
                    minValue = -32640;
                    maxValue = 32640;
                    if (Convert.ToString(this.GridParameter[1, 1].Value) == "4" || Convert.ToString(this.GridParameter[1, 1].Value) == "6")
                    {
                        minValue = 0;
                        maxValue = 25600;
                    }
                    else if (Convert.ToString(this.GridParameter[1, 1].Value) == "1" || Convert.ToString(this.GridParameter[1, 1].Value) == "3"
                        || Convert.ToString(this.GridParameter[1, 1].Value) == "5")
                    {
                        minValue = 0;
                        maxValue = 32640;
                    }
                }
                else
                {
                    minValue = -32640;
                    maxValue = 32640;
                }
            }

            // Scale conversion max and min use the full 16-bit range; their relation to each other
            // and to the limit levels is checked after the plain range test.
            if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)
                || ((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE))
            {
                maxValue = 32767;
                minValue = -32768;
            }

            // Out of range, or text such as "-" that does not parse: the error sits on this cell,
            // and no cross-checks or write-back follow.
            if (this.CheckValueRange(validatedString, minValue, maxValue, e.RowIndex))
            {
                return;
            }

            // スケーリング変換MAX,スケーリング変換MINの大小比較
            if (((IDataElement)element2).Identifier.Equals(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)
                && long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
            {
                // Scale max edited: it must be greater than the current min. If not, the min cell
                // gets the error with its upper end at max minus 1. Example: max 100 with min 150
                // gives the min a range of -32768 to 99.
                scaleConversionMaxValue = Convert.ToInt64(validatedString);
                var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];
                if (!(scaleConversionMaxValue > scaleConversionMinValue))
                {
                    if (maxValue > scaleConversionMaxValue - 1)
                    {
                        maxValue = scaleConversionMaxValue - 1;
                    }
                    scaleConversionMinValueGrid.ErrorText = Resources.ScaleConversionError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, (-32768).ToString(), maxValue.ToString());
                    return;
                }
                else
                {
                    scaleConversionMinValueGrid.ErrorText = this.ClearErrorText(scaleConversionMinValueGrid.ErrorText, Resources.ScaleConversionError);
                    // With limit comparison on ("1"), the four level values must lie inside the
                    // scale range widened by 2% of its span, and the scale min must stay within a
                    // bound derived from the levels.
                    if (!upperLowerLimitComparisonMode.Equals(string.Empty) && upperLowerLimitComparisonMode == "1")
                    {
                        // 上下限警報出力上下限ON値
                        var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                        // 上下限警報出力上下限OFF値
                        var upperLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                        // 上下限警報出力下下限ON値
                        var lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                        // 上下限警報出力下下限OFF値
                        var lowerLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                        // Running minimum of the bounds the levels place on the scale min; it
                        // starts at the 16-bit maximum.
                        long comparisonMaxValue = 32767;
                        // スケールコンバージョンの最大値の2%を上下限警報出力機能の上限値に加算/減算した値
                        maxValue = (long)(scaleConversionMaxValue + (scaleConversionMaxValue - scaleConversionMinValue) * 0.02);
                        // The window's upper end is max plus 2% of the span, truncated toward
                        // zero. A negative result with a fraction, whose string form does not
                        // parse as long, is lowered by one, which gives the floor. Example: max
                        // 1000 and min 0 give 1020; -10.5 would give -11.
                        if(maxValue < 0 && !long.TryParse((scaleConversionMaxValue + (scaleConversionMaxValue - scaleConversionMinValue) * 0.02).ToString(), out long longMaxValue))
                        {
                            // 上側への四捨五入
                            maxValue --;
                        }

                        // The window's lower end is min minus 2% of the span. A positive result
                        // with a fraction is raised by one, which gives the ceiling. Example: max
                        // 1000 and min 0 give -20; 10.4 would give 11.
                        minValue = (long)(scaleConversionMinValue - (scaleConversionMaxValue - scaleConversionMinValue) * 0.02);
                        if(minValue > 0 && !long.TryParse((scaleConversionMinValue - (scaleConversionMaxValue - scaleConversionMinValue) * 0.02).ToString(), out long longMinValue))
                        {
                            // 下側への四捨五入
                            minValue++;
                        }

                        // 四捨五入用変数
                        long longValue;

                        // Each level that parses is checked against the window on its own cell,
                        // with the comparison message appended. Upper levels then bound the scale
                        // min by max*51 - level*50. Example: max 1000 and upper ON 900 give 51000
                        // - 45000 = 6000.
                        if (long.TryParse(upperLimitOnLevelString, out upperLimitOnLevel))
                        {
                            // 入力チェックの実施
                            this.CheckValueRange(upperLimitOnLevelString, minValue, maxValue, upperLimitOnLevelGrid);
                            // スケーリング変換後出力値×51-入力上限ON値×50
                            long conversionUpperLimitOnLevel = scaleConversionMaxValue * 51 - upperLimitOnLevel * 50;
                            // 比較値 < 算出値 のため、比較値が算出値よりも大きい場合は比較値を算出値に置き換える
                            comparisonMaxValue = conversionUpperLimitOnLevel < comparisonMaxValue ? conversionUpperLimitOnLevel : comparisonMaxValue;
                        }
                        if (long.TryParse(upperLimitOfFLevelString, out upperLimitOfFLevel))
                        {
                            // 入力チェックの実施
                            this.CheckValueRange(upperLimitOfFLevelString, minValue, maxValue, upperLimitOffLevelGrid);
                            // スケーリング変換後出力値×51-入力上限OFF値×50
                            long conversionUpperLimitOfFLevel = scaleConversionMaxValue * 51 - upperLimitOfFLevel * 50;
                            // 比較値 < 算出値 のため、比較値が算出値よりも大きい場合は比較値を算出値に置き換える
                            comparisonMaxValue = comparisonMaxValue < conversionUpperLimitOfFLevel ? comparisonMaxValue : conversionUpperLimitOfFLevel;
                        }
                        // Lower levels bound the scale min by (level + max*0.02) / 1.02, taking
                        // the floor for negative results with a fraction. Example: max 1000 and
                        // lower ON 100 give 120 / 1.02 = 117.6, so 117.
                        if (long.TryParse(lowerLimitOnLevelString, out lowerLimitOnLevel))
                        {
                            // 入力チェックの実施
                            this.CheckValueRange(lowerLimitOnLevelString, minValue, maxValue, lowerLimitOnLevelGrid);
                            // スケーリング変換前入力値×50+入力下限ON値×102/51
                            long conversionLowerLimitOnLevel = (long)((lowerLimitOnLevel + scaleConversionMaxValue * 0.02) / 1.02);
                            if(conversionLowerLimitOnLevel < 0 && !long.TryParse(((lowerLimitOnLevel + scaleConversionMaxValue * 0.02) / 1.02).ToString(), out longValue))
                            {
                                // 上側への四捨五入
                                conversionLowerLimitOnLevel--;
                            }
                            // 比較値 < 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                            comparisonMaxValue = comparisonMaxValue < conversionLowerLimitOnLevel ? comparisonMaxValue : conversionLowerLimitOnLevel;
                        }
                        if (long.TryParse(lowerLimitOfFLevelString, out lowerLimitOfFLevel))
                        {
                            // 入力チェックの実施
                            this.CheckValueRange(lowerLimitOfFLevelString, minValue, maxValue, lowerLimitOffLevelGrid);
                            // スケーリング変換前入力値×50+入力下限OFF値×102/51
                            long conversionLowerLimitOfFLevel = (long)((lowerLimitOfFLevel + scaleConversionMaxValue * 0.02) / 1.02);
                            if(conversionLowerLimitOfFLevel < 0 && !long.TryParse(((lowerLimitOfFLevel + scaleConversionMaxValue * 0.02) / 1.02).ToString(), out longValue))
                            {
                                // 上側への四捨五入
                                conversionLowerLimitOfFLevel--;
                            }
                            // 比較値 < 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                            comparisonMaxValue = comparisonMaxValue < conversionLowerLimitOfFLevel ? comparisonMaxValue : conversionLowerLimitOfFLevel;
                        }
                        // 算出値が比較値よりも小さい場合、比較値は算出値に置き換える
                        if (comparisonMaxValue > -32768)
                        {
                            // A derived bound at or below -32768 is replaced by 32767, so it no
                            // longer restricts anything.
                            maxValue = comparisonMaxValue;
                        }
                        else
                        {
                            maxValue = 32767;
                        }

                        // A scale min above the derived bound gets the range message plus the
                        // comparison error; otherwise only the comparison error is cleared from
                        // the min cell.
                        if (scaleConversionMinValue > maxValue)
                        {
                            scaleConversionMinValueGrid.ErrorText = string.Format(Resources.
                                MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, (-32768).ToString(), maxValue.ToString()) + "\n" + Resources.UpperAndLowerLimitComparisonError;
                            return;
                        }
                        else
                        {
                            scaleConversionMinValueGrid.ErrorText = this.ClearErrorText(scaleConversionMinValueGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        }
                    }
                    else if (!upperLowerLimitComparisonMode.Equals(string.Empty))
                    {
                        // 上下限警報出力上下限ON値
                        var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                        // 上下限警報出力上下限OFF値
                        var upperLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                        // 上下限警報出力下下限ON値
                        var lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                        // 上下限警報出力下下限OFF値
                        var lowerLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                        // Limit comparison present but not "1": comparison errors are removed from
                        // the min cell and the four level cells.
                        scaleConversionMinValueGrid.ErrorText = this.ClearErrorText(scaleConversionMinValueGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        upperLimitOnLevelGrid.ErrorText = this.ClearErrorText(upperLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        upperLimitOffLevelGrid.ErrorText = this.ClearErrorText(upperLimitOffLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        lowerLimitOnLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        lowerLimitOffLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOffLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                    }
                }
            }
            else if (((IDataElement)element2).Identifier.Equals(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)
                && long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
            {
                // Scale min edited, the mirror of the max case: the min must stay below the max.
                // If not, the max cell gets the error with its lower end at min plus 1. Example:
                // min 150 with max 100 gives the max a range starting at 151.
                scaleConversionMinValue = Convert.ToInt64(validatedString);
                var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                if (!(scaleConversionMaxValue > scaleConversionMinValue))
                {
                    if (minValue < scaleConversionMinValue + 1)
                    {
                        minValue = scaleConversionMinValue + 1;
                    }
                    scaleConversionMaxValueGrid.ErrorText = Resources.ScaleConversionError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                    return;
                }
                else
                {
                    scaleConversionMaxValueGrid.ErrorText = this.ClearErrorText(scaleConversionMaxValueGrid.ErrorText, Resources.ScaleConversionError);
                    if (!upperLowerLimitComparisonMode.Equals(string.Empty) && upperLowerLimitComparisonMode == "1")
                    {
                        // 上下限警報出力上下限ON値
                        var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                        // 上下限警報出力上下限OFF値
                        var upperLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                        // 上下限警報出力下下限ON値
                        var lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                        // 上下限警報出力下下限OFF値
                        var lowerLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                        // Running maximum of the bounds the levels place on the scale max; it
                        // starts at the 16-bit minimum.
                        long comparisonMinValue = -32768;
                        // スケールコンバージョンの最大値の2%を上下限警報出力機能の上限値に加算/減算した値
                        maxValue = (long)(scaleConversionMaxValue + (scaleConversionMaxValue - scaleConversionMinValue) * 0.02);
                        if(maxValue < 0 && !long.TryParse((scaleConversionMaxValue + (scaleConversionMaxValue - scaleConversionMinValue) * 0.02).ToString(), out long longMaxValue))
                        {
                            // 上側への四捨五入
                            maxValue --;
                        }

                        minValue = (long)(scaleConversionMinValue - (scaleConversionMaxValue - scaleConversionMinValue) * 0.02);
                        if(minValue > 0 && !long.TryParse((scaleConversionMinValue - (scaleConversionMaxValue - scaleConversionMinValue) * 0.02).ToString(), out long longMinValue))
                        {
                            // 下側への四捨五入
                            minValue++;
                        }

                        // 四捨五入用変数
                        long longValue;

                        if (long.TryParse(upperLimitOnLevelString, out upperLimitOnLevel))
                        {
                            // 入力チェックの実施
                            this.CheckValueRange(upperLimitOnLevelString, minValue, maxValue, upperLimitOnLevelGrid);
                            // スケーリング変換前出力値×50+入力上限ON値×102/51
                            long conversionUpperLimitOnLevel = (long)((upperLimitOnLevel + scaleConversionMinValue * 0.02) / 1.02);
                            // Upper levels bound the scale max by (level + min*0.02) / 1.02,
                            // taking the ceiling for positive results with a fraction. Example:
                            // min 0 and upper ON 900 give 882.35, so 883.
                            if(conversionUpperLimitOnLevel > 0 && !long.TryParse(((upperLimitOnLevel + scaleConversionMinValue * 0.02) / 1.02).ToString(), out longValue))
                            {
                                // 下側への四捨五入
                                conversionUpperLimitOnLevel++;
                            }
                            // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                            comparisonMinValue = comparisonMinValue > conversionUpperLimitOnLevel ? comparisonMinValue : conversionUpperLimitOnLevel;
                        }
                        if (long.TryParse(upperLimitOfFLevelString, out upperLimitOfFLevel))
                        {
                            // 入力チェックの実施
                            this.CheckValueRange(upperLimitOfFLevelString, minValue, maxValue, upperLimitOffLevelGrid);
                            // スケーリング変換前出力値×50+入力上限OFF値×102/51
                            long conversionUpperLimitOfFLevel = (long)((upperLimitOfFLevel + scaleConversionMinValue * 0.02) / 1.02);
                            if(conversionUpperLimitOfFLevel > 0 && !long.TryParse(((upperLimitOfFLevel + scaleConversionMinValue * 0.02) / 1.02).ToString(), out longValue))
                            {
                                // 下側への四捨五入
                                conversionUpperLimitOfFLevel++;
                            }
                            // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                            comparisonMinValue = comparisonMinValue > conversionUpperLimitOfFLevel ? comparisonMinValue : conversionUpperLimitOfFLevel;
                        }
                        // Lower levels bound the scale max by min*51 - level*50. Example: min 0
                        // and lower ON 100 give -5000.
                        if (long.TryParse(lowerLimitOnLevelString, out lowerLimitOnLevel))
                        {
                            // 入力チェックの実施
                            this.CheckValueRange(lowerLimitOnLevelString, minValue, maxValue, lowerLimitOnLevelGrid);
                            // スケーリング変換後出力値×51-入力下限ON値×50
                            long conversionLowerLimitOnLevel = scaleConversionMinValue * 51 - lowerLimitOnLevel * 50;
                            // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                            comparisonMinValue = comparisonMinValue > conversionLowerLimitOnLevel ? comparisonMinValue : conversionLowerLimitOnLevel;
                        }
                        if (long.TryParse(lowerLimitOfFLevelString, out lowerLimitOfFLevel))
                        {
                            // 入力チェックの実施
                            this.CheckValueRange(lowerLimitOfFLevelString, minValue, maxValue, lowerLimitOffLevelGrid);
                            // スケーリング変換後出力値×51-入力下限OFF値×50
                            long conversionLowerLimitOfFLevel = scaleConversionMinValue * 51 - lowerLimitOfFLevel * 50;
                            // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                            comparisonMinValue = comparisonMinValue > conversionLowerLimitOfFLevel ? comparisonMinValue : conversionLowerLimitOfFLevel;
                        }
                        // 算出値が比較値よりも大きい場合、比較値は算出値に置き換える
                        if (comparisonMinValue < 32767)
                        {
                            // A derived bound at or above 32767 is replaced by -32768, so it no
                            // longer restricts anything.
                            minValue = comparisonMinValue;
                        }
                        else
                        {
                            minValue = -32768;
                        }

                        // A scale max below the derived bound gets the range message up to 32767
                        // plus the comparison error.
                        if (scaleConversionMaxValue < minValue)
                        {
                            scaleConversionMaxValueGrid.ErrorText = string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), (32767).ToString()) + "\n" + Resources.UpperAndLowerLimitComparisonError;
                            return;
                        }
                        else
                        {
                            scaleConversionMaxValueGrid.ErrorText = this.ClearErrorText(scaleConversionMaxValueGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        }
                    }
                    else if (!upperLowerLimitComparisonMode.Equals(string.Empty))
                    {
                        // 上下限警報出力上下限ON値
                        var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                        // 上下限警報出力上下限OFF値
                        var upperLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                        // 上下限警報出力下下限ON値
                        var lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                        // 上下限警報出力下下限OFF値
                        var lowerLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                        scaleConversionMaxValueGrid.ErrorText = this.ClearErrorText(scaleConversionMaxValueGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        upperLimitOnLevelGrid.ErrorText = this.ClearErrorText(upperLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        upperLimitOffLevelGrid.ErrorText = this.ClearErrorText(upperLimitOffLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        lowerLimitOnLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                        lowerLimitOffLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOffLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                    }
                }
            }

            // 出力クリッピング上限値 < クリッピング下限値 の比較
            if (((IDataElement)element2).Identifier.Equals(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMIT)
                && long.TryParse(upperAndLowerOutputClippingLowerLimitString, out upperAndLowerOutputClippingLowerLimit))
            {
                // Clipping upper limit edited: if it is below the lower limit, the lower-limit
                // cell gets the error, with its upper end reduced to the new upper limit. Example:
                // upper 100 and lower 200 give the lower limit a range of min to 100.
                upperAndLowerOutputClippingUpperLimit = Convert.ToInt64(validatedString);
                var upperAndLowerOutputClippingLowerLimitGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGLOWERLIMIT)];
                if (upperAndLowerOutputClippingUpperLimit < upperAndLowerOutputClippingLowerLimit)
                {
                    if (maxValue > upperAndLowerOutputClippingUpperLimit)
                    {
                        maxValue = upperAndLowerOutputClippingUpperLimit;
                    }
                    upperAndLowerOutputClippingLowerLimitGrid.ErrorText = Resources.UpperAndLowerOutputClippingError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                    return;
                }
                else
                {
                    upperAndLowerOutputClippingLowerLimitGrid.ErrorText = this.ClearErrorText(upperAndLowerOutputClippingLowerLimitGrid.ErrorText,Resources.UpperAndLowerOutputClippingError);
                }

            }
            // 出力クリッピング下限値 > クリッピング上限値 の比較
            else if (((IDataElement)element2).Identifier.Equals(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGLOWERLIMIT)
                && long.TryParse(upperAndLowerOutputClippingUpperLimitString, out upperAndLowerOutputClippingUpperLimit))
            {
                upperAndLowerOutputClippingLowerLimit = Convert.ToInt64(validatedString);
                // Clipping lower limit edited: this variable holds the upper-limit row's cell, so
                // when the lower limit exceeds the upper limit the error goes on the upper-limit
                // cell, with its lower end raised to the new lower limit.
                var upperAndLowerOutputClippingLowerLimitGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMIT)];
                if (upperAndLowerOutputClippingUpperLimit < upperAndLowerOutputClippingLowerLimit)
                {
                    if (minValue < upperAndLowerOutputClippingLowerLimit)
                    {
                        minValue = upperAndLowerOutputClippingLowerLimit;
                    }

                    upperAndLowerOutputClippingLowerLimitGrid.ErrorText = Resources.UpperAndLowerOutputClippingError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                    return;
                }
                else
                {
                    upperAndLowerOutputClippingLowerLimitGrid.ErrorText = this.ClearErrorText(upperAndLowerOutputClippingLowerLimitGrid.ErrorText, Resources.UpperAndLowerOutputClippingError);
                }
            }


            // 上下限警報出力上限ON値が入力された時の比較処理
            if (((IDataElement)element2).Identifier.Equals("ExUnitCfgPrm_t_UpperLimitComparisonONLevel"))
            {
                // Upper ON edited: it may not be below upper OFF, otherwise the OFF cell gets the
                // error with its upper end at ON. Only when that check passes and scale conversion
                // is "1" are the scale max and min checked again against bounds derived from all
                // levels.
                upperLimitOnLevel = Convert.ToInt64(validatedString);
                var upperLimitOfFLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];

                // 上下限警報出力上下限OFF値との比較
                if (long.TryParse(upperLimitOfFLevelString, out upperLimitOfFLevel) && upperLimitOnLevel < upperLimitOfFLevel)
                {
                    if (maxValue > upperLimitOnLevel)
                    {
                        maxValue = upperLimitOnLevel;
                    }

                    upperLimitOfFLevelGrid.ErrorText = Resources.UpperLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(),maxValue.ToString());
                    return;
                }
                else
                {
                    upperLimitOfFLevelGrid.ErrorText = this.ClearErrorText(upperLimitOfFLevelGrid.ErrorText, Resources.UpperLimitComparisonError);
                    if (scaleConversionMode == "1")
                    {
                        // The new ON value is passed instead of the grid value, so the derived
                        // bounds reflect this entry.
                        this.CalculateScaleConversionMaxMin(upperLimitOnLevel.ToString(), upperLimitOfFLevelString, lowerLimitOnLevelString,
                            lowerLimitOfFLevelString, scaleConversionMaxValueString, scaleConversionMinValueString, out minValue, out maxValue);
                        if(long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
                        {
                            // The scale max is checked against the derived min up to 32767, and
                            // the scale min against -32768 up to the derived max. A comparison
                            // error on either stops before the write-back.
                            this.CheckValueRange(scaleConversionMaxValue.ToString(), minValue, 32767, scaleConversionMaxValueGrid);
                        }
                        if(long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
                        {
                            this.CheckValueRange(scaleConversionMinValue.ToString(), -32768, maxValue, scaleConversionMinValueGrid);
                        }
                        if(scaleConversionMaxValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError)
                            || scaleConversionMinValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError))
                        {
                            return;
                        }
                    }
                }
            }
            // 上下限警報出力上限OFF値が入力された時の比較処理
            else if (((IDataElement)element2).Identifier.Equals("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel"))
            {
                // Upper OFF edited: it is checked against upper ON (error on the ON cell, lower
                // end raised to OFF) and against lower OFF (error on the lower OFF cell, upper end
                // OFF minus 1). Both checks run before an error in either one ends the method.
                upperLimitOfFLevel = Convert.ToInt64(validatedString);
                var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                // 上下限警報出力下限OFF値
                var lowerLimitOfFLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];
                // 上下限警報出力上限ON値との比較
                if (long.TryParse(upperLimitOnLevelString, out upperLimitOnLevel) && upperLimitOnLevel < upperLimitOfFLevel)
                {
                    if (minValue < upperLimitOfFLevel)
                    {
                        minValue = upperLimitOfFLevel;
                    }

                    upperLimitOnLevelGrid.ErrorText = Resources.UpperLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                }
                else
                {
                    upperLimitOnLevelGrid.ErrorText = this.ClearErrorText(upperLimitOnLevelGrid.ErrorText, Resources.UpperLimitComparisonError);
                }

                // 上下限警報出力下限OFF値との比較
                if (long.TryParse(lowerLimitOfFLevelString, out lowerLimitOfFLevel) && !(upperLimitOfFLevel > lowerLimitOfFLevel))
                {
                    if (maxValue > upperLimitOfFLevel - 1)
                    {
                        maxValue = upperLimitOfFLevel - 1;
                    }

                    lowerLimitOfFLevelGrid.ErrorText = Resources.UpperLimitComparisonOFFError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                }
                else
                {
                    lowerLimitOfFLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOfFLevelGrid.ErrorText, Resources.UpperLimitComparisonOFFError);
                }

                if (upperLimitOnLevelGrid.ErrorText.Contains(Resources.UpperLimitComparisonError)
                    || lowerLimitOfFLevelGrid.ErrorText.Contains(Resources.UpperLimitComparisonOFFError))
                {
                    return;
                }

                if (scaleConversionMode == "1")
                {
                    this.CalculateScaleConversionMaxMin(upperLimitOnLevelString, upperLimitOfFLevel.ToString(), lowerLimitOnLevelString,
                                lowerLimitOfFLevelString, scaleConversionMaxValueString, scaleConversionMinValueString, out minValue, out maxValue);
                    if(long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
                    {
                        this.CheckValueRange(scaleConversionMaxValue.ToString(), minValue, 32767, scaleConversionMaxValueGrid);
                    }
                    if(long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
                    {
                        this.CheckValueRange(scaleConversionMinValue.ToString(), -32768, maxValue, scaleConversionMinValueGrid);
                    }
                    if(scaleConversionMaxValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError)
                        || scaleConversionMinValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError))
                    {
                        return;
                    }
                }
            }
            // 上下限警報出力下限ON値が入力された時の比較処理
            else if (((IDataElement)element2).Identifier.Equals("ExUnitCfgPrm_t_LowerLimitComparisonONLevel"))
            {
                // Lower ON edited: if it is above lower OFF, the lower OFF cell gets the error
                // with its lower end raised to lower ON.
                lowerLimitOnLevel = Convert.ToInt64(validatedString);
                var lowerLimitOfFLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];
                // 上下限警報出力下限OFF値との比較
                if (long.TryParse(lowerLimitOfFLevelString, out lowerLimitOfFLevel) && lowerLimitOnLevel > lowerLimitOfFLevel)
                {
                    if (minValue < lowerLimitOnLevel)
                    {
                        minValue = lowerLimitOnLevel;
                    }

                    lowerLimitOfFLevelGrid.ErrorText = Resources.LowerLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                    return;
                }
                else
                {
                    lowerLimitOfFLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOfFLevelGrid.ErrorText, Resources.LowerLimitComparisonError);
                    if (scaleConversionMode == "1")
                    {
                        this.CalculateScaleConversionMaxMin(upperLimitOnLevelString, upperLimitOfFLevelString, lowerLimitOnLevel.ToString(),
                                    lowerLimitOfFLevelString, scaleConversionMaxValueString, scaleConversionMinValueString, out minValue, out maxValue);
                        if(long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
                        {
                            this.CheckValueRange(scaleConversionMaxValue.ToString(), minValue, 32767, scaleConversionMaxValueGrid);
                        }
                        if(long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
                        {
                            this.CheckValueRange(scaleConversionMinValue.ToString(), -32768, maxValue, scaleConversionMinValueGrid);
                        }
                        if(scaleConversionMaxValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError)
                            || scaleConversionMinValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError))
                        {
                            return;
                        }
                    }
                }
            }
            // 上下限警報出力下限OFF値が入力された時の比較処理
            else if (((IDataElement)element2).Identifier.Equals("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel"))
            {
                // Lower OFF edited: it is checked against lower ON (error on the lower ON cell)
                // and against upper OFF (error on the upper OFF cell, lower end at lower OFF plus
                // 1).
                lowerLimitOfFLevel = Convert.ToInt64(validatedString);
                var upperLimitOfFLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                // 上下限警報出力下限ON値
                var lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];
                // 上下限警報出力下限ON値との比較
                if (long.TryParse(lowerLimitOnLevelString, out lowerLimitOnLevel) && lowerLimitOnLevel > lowerLimitOfFLevel)
                {
                    // Any error text on the upper OFF cell is wiped first, whatever it contained;
                    // the upper OFF check below may set it again.
                    upperLimitOfFLevelGrid.ErrorText = string.Empty;
                    if (maxValue > lowerLimitOfFLevel)
                    {
                        maxValue = lowerLimitOfFLevel;
                    }

                    lowerLimitOnLevelGrid.ErrorText = Resources.LowerLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                }
                else
                {
                    lowerLimitOnLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOnLevelGrid.ErrorText, Resources.LowerLimitComparisonError);
                }

                // 上下限警報出力上限OFF値との比較
                if (long.TryParse(upperLimitOfFLevelString, out upperLimitOfFLevel) && !(upperLimitOfFLevel > lowerLimitOfFLevel))
                {
                    if (minValue < lowerLimitOfFLevel + 1)
                    {
                        minValue = lowerLimitOfFLevel + 1;
                    }

                    upperLimitOfFLevelGrid.ErrorText = Resources.UpperLimitComparisonOFFError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                }
                else
                {
                    upperLimitOfFLevelGrid.ErrorText = this.ClearErrorText(upperLimitOfFLevelGrid.ErrorText, Resources.UpperLimitComparisonOFFError);
                }
                if (lowerLimitOnLevelGrid.ErrorText.Contains(Resources.LowerLimitComparisonError)
                    || upperLimitOfFLevelGrid.ErrorText.Contains(Resources.UpperLimitComparisonOFFError))
                {
                    return;
                }
                else
                {
                    if (scaleConversionMode == "1")
                    {
                        this.CalculateScaleConversionMaxMin(upperLimitOnLevelString, upperLimitOfFLevelString, lowerLimitOnLevelString,
                                    lowerLimitOfFLevel.ToString(), scaleConversionMaxValueString, scaleConversionMinValueString, out minValue, out maxValue);
                        if(long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
                        {
                            this.CheckValueRange(scaleConversionMaxValue.ToString(), minValue, 32767, scaleConversionMaxValueGrid);
                        }
                        if(long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
                        {
                            this.CheckValueRange(scaleConversionMinValue.ToString(), -32768, maxValue, scaleConversionMinValueGrid);
                        }
                        if(scaleConversionMaxValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError)
                            || scaleConversionMinValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError))
                        {
                            return;
                        }
                    }
                }
            }

            // All checks passed, so the write-back runs directly with this cell's coordinates. The
            // grid raises its own CellValueChanged when the value is committed, so
            // UpdateConnectorValue can run more than once for one edit.
            var args = new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex);
            this.GridParameterCellValueChanged(sender, args);
        }
        /// <summary>
        /// 数値入力欄の入力値の範囲外チェック。
        /// </summary>
        /// <param name="checkDigit">入力した値。</param>
        /// <param name="min">設定可能範囲の最小値。</param>
        /// <param name="max">設定可能範囲の最大値。</param>
        /// <param name="rowIndex">入力数値欄の列番号。</param>
        /// <returns>数値欄の入力値の有効無効。</returns>
        private bool CheckValueRange(string checkDigit, long min, long max, int rowIndex)
        {
            // 入力欄のColumns取得
            var valueCell = this.GridParameter[1, rowIndex];
            // Overlong text is rejected before the text is parsed, because 19 digits can exceed
            // the range of long. 18 digits, or '-' followed by 17 digits, always fit. A true
            // result means the value is out of range, and every caller stops checking that row
            // when it gets true.
            if (checkDigit.Length > 18 || !long.TryParse(checkDigit, out long checkDigitValue) || min > checkDigitValue || max < checkDigitValue)
            {
                // The message gives the allowed range and replaces any earlier text on the cell.
                valueCell.ErrorText = string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE, min.ToString(), max.ToString());
                return true;
            }

            // エラーテキストに改行がなければ空をセットする
            if (!valueCell.ErrorText.Contains("\n"))
            {
                // Only a single-line error is cleared. Texts with a newline come from the
                // cross-field checks and are left for those checks to clear.
                valueCell.ErrorText = string.Empty;
            }
            return false;
        }

        /// <summary>
        /// 数値入力欄の入力値の範囲外チェック。
        /// </summary>
        /// <param name="checkValue">入力した値。</param>
        /// <param name="min">設定可能範囲の最小値。</param>
        /// <param name="max">設定可能範囲の最大値。</param>
        /// <param name="checkCell">数値入力欄。</param>
        private void CheckValueRange(string checkValue, long min, long max, DataGridViewCell checkCell)
        {
            // max,minが通常値の場合は、比較対象の名称をErrorTextから削除する
            if (max < -32768 || min > 32767)
            {
                // Bounds lying wholly outside -32768 to 32767 (max below -32768, or min above
                // 32767) are treated as no constraint, and only the comparison error is removed.
                checkCell.ErrorText = this.ClearErrorText(checkCell.ErrorText, Resources.UpperAndLowerLimitComparisonError);
            }
            else if (checkValue.Length > 18 || min > Convert.ToInt64(checkValue) || max < Convert.ToInt64(checkValue))
            {
                // Outside the range: the range message plus the comparison error on a new line.
                // Convert.ToInt64 needs numeric text, and the callers parse the text with
                // long.TryParse before passing it.
                checkCell.ErrorText = string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE, min.ToString(), max.ToString()) + "\n" + Resources.UpperAndLowerLimitComparisonError;
            }
            else
            {
                checkCell.ErrorText = this.ClearErrorText(checkCell.ErrorText, Resources.UpperAndLowerLimitComparisonError);
            }
        }

        /// <summary>
        /// 数値入力欄の入力値の範囲外チェック。
        /// </summary>
        /// <param name="gridValue">入力した値。</param>
        /// <param name="min">設定可能範囲の最小値。</param>
        /// <param name="max">設定可能範囲の最大値。</param>
        /// <param name="index">入力数値欄の列番号。</param>
        /// <returns>数値欄の入力値の有効無効。</returns>
        private bool CheckGridValueRange(object gridValue, long min, long max, int index)
        {
            // 入力欄のColumns取得
            DataGridViewCell checkValue = this.GridParameter[1, index];
            // Checks the text being typed when it parses as long, otherwise the value passed in.
            // Shows or hides the warning panel according to the result and returns true when the
            // value is out of range.
            long longValue;
            if (long.TryParse(checkValue.EditedFormattedValue.ToString(), out longValue))
            {
                gridValue = longValue;
            }

            if (min > Convert.ToInt64(gridValue) || max < Convert.ToInt64(gridValue))
            {
                checkValue.ErrorText = string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE, min.ToString(), max.ToString());
                this.WarningPanal.Visible = true;
                return true;
            }

            checkValue.ErrorText = string.Empty;
            this.WarningPanal.Visible = false;
            return false;
        }


        /// <summary>
        /// CategoryTreeKeyUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CategoryTreeKeyUp(object sender, KeyEventArgs e)
        {
            // Keyboard navigation: refreshes the copy and paste buttons for the node now selected.
            if (this.CategoryTree.SelectedNode == null)
            {
                return;
            }

            // top layer does not copy data
            if (this.CategoryTree.SelectedNode.Name == ParameterNodeName)
            {
                this.CopyButton.Enabled = false;
                this.PasteButton.Enabled = false;
                return;
            }

            this.CopyButton.Enabled = true;
            if (this.copyChannelList != null && this.copyChannelList.Count > 0)
            {
                this.PasteButton.Enabled = true;
            }
        }

        /// <summary>
        /// CategoryTreeValidating
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CategoryTreeValidating(object sender, CancelEventArgs e)
        {
            // Runs as focus leaves the tree. It paints the selected node with highlight colours
            // and records it, so the selection stays visible while the grid is edited; AfterSelect
            // and the collapse handler reset these colours.
            if (this.CategoryTree.SelectedNode != null)
            {
                this.CategoryTree.SelectedNode.BackColor = SystemColors.Highlight;
                this.CategoryTree.SelectedNode.ForeColor = Color.White;
                this.previousSelectedNode = this.CategoryTree.SelectedNode;
            }
        }

        /// <summary>
        /// 機能名称、上限ON値、上限OFF値、下限ON値、下限OFF値を引数としたスケールコンバージョンのMax、Min値の算出処理。
        /// </summary>
        /// <param name="upperLimitOnValueString">上下限警報出力上下限ON値。</param>
        /// <param name="upperLimitOffValueString">上下限警報出力上下限OFF値。</param>
        /// <param name="lowerLimitOnValueString">上下限警報出力下下限ON値。</param>
        /// <param name="lowerLimitOffValueString">上下限警報出力下下限OFF値。</param>
        /// <param name="scaleConversionMaxValueString">スケーリング変換最大値。</param>
        /// <param name="scaleConversionMinValueString">スケーリング変換最小値。</param>
        /// <param name="min">算出対象の最小値。</param>
        /// <param name="max">算出対象の最大値。</param>
        private void CalculateScaleConversionMaxMin(string upperLimitOnValueString, string upperLimitOffValueString, string lowerLimitOnValueString, string lowerLimitOffValueString, string scaleConversionMaxValueString, string scaleConversionMinValueString, out long min, out long max)
        {
            // Derives the limits that the four levels place on the scale values: max bounds the
            // scale min and min bounds the scale max. A level or scale value that does not parse
            // adds no limit. Example: scale 0 to 1000, upper ON 900, upper OFF 850, lower ON 100,
            // lower OFF 150 give max = min(6000, 8500, 117, 166) = 117 and min = max(883, 834,
            // -5000, -7500) = 883.
            long comparisonMaxValue = 32767;
            // 上下限警報出力機能の最小値を初期化する
            long comparisonMinValue = -32768;

            long scaleConversionMaxValue;
            long scaleConversionMinValue;

            // スケールコンバージョンの最大値を元に最大値算出
            if (long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
            {
                // 上下限警報出力上下限ON値
                if (long.TryParse(upperLimitOnValueString, out long upperLimitOnLevel))
                {
                    // スケーリング変換後出力値×51-入力上限ON値×50
                    long conversionUpperLimitOnLevel = scaleConversionMaxValue * 51 - upperLimitOnLevel * 50;
                    // 比較値 < 算出値 のため、比較値が算出値よりも大きい場合は比較値を算出値に置き換える
                    comparisonMaxValue = comparisonMaxValue < conversionUpperLimitOnLevel ? comparisonMaxValue : conversionUpperLimitOnLevel;
                }

                // 上下限警報出力上下限OFF値
                if (long.TryParse(upperLimitOffValueString, out long upperLimitOfFLevel))
                {
                    // スケーリング変換後出力値×51-入力上限OFF値×50
                    long conversionUpperLimitOfFLevel = scaleConversionMaxValue * 51 - upperLimitOfFLevel * 50;
                    // 比較値 < 算出値 のため、比較値が算出値よりも大きい場合は比較値を算出値に置き換える
                    comparisonMaxValue = comparisonMaxValue < conversionUpperLimitOfFLevel ? comparisonMaxValue : conversionUpperLimitOfFLevel;
                }

                // 上下限警報出力下下限ON値
                if (long.TryParse(lowerLimitOnValueString, out long lowerLimitOnLevel))
                {
                    // スケーリング変換前入力値×50+入力下限ON値×102/51
                    long conversionLowerLimitOnLevel = (long)((lowerLimitOnLevel + scaleConversionMaxValue * 0.02) / 1.02);
                    // 四捨五入用変数
                    long longValue;
                    // Truncation moves a negative fraction toward zero; when the quotient's string
                    // form is not an integer, the value is lowered by one to reach the floor.
                    // Example: -50.5 becomes -51.
                    if(conversionLowerLimitOnLevel < 0 && !long.TryParse(((lowerLimitOnLevel + scaleConversionMaxValue * 0.02) / 1.02).ToString(), out longValue))
                    {
                        // 上側への四捨五入
                        conversionLowerLimitOnLevel--;
                    }
                    // 比較値 < 算出値 のため、比較値が算出値よりも大きい場合は比較値を算出値に置き換える
                    comparisonMaxValue = comparisonMaxValue < conversionLowerLimitOnLevel ? comparisonMaxValue : conversionLowerLimitOnLevel;
                }

                // 上下限警報出力下下限OFF値
                if (long.TryParse(lowerLimitOffValueString, out long lowerLimitOfFLevel))
                {
                    // スケーリング変換前入力値×50+入力下限OFF値×102/51
                    long conversionLowerLimitOfFLevel = (long)((lowerLimitOfFLevel + scaleConversionMaxValue * 0.02) / 1.02);
                    // 四捨五入用変数
                    long longValue;
                    if(conversionLowerLimitOfFLevel < 0 && !long.TryParse(((lowerLimitOfFLevel + scaleConversionMaxValue * 0.02) / 1.02).ToString(), out longValue))
                    {
                        // 上側への四捨五入
                        conversionLowerLimitOfFLevel--;
                    }
                    // 比較値 < 算出値 のため、比較値が算出値よりも大きい場合は比較値を算出値に置き換える
                    comparisonMaxValue = comparisonMaxValue < conversionLowerLimitOfFLevel ? comparisonMaxValue : conversionLowerLimitOfFLevel;
                }
            }

            // スケールコンバージョンの最小値を元に最小値算出
            if (long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
            {
                // 上下限警報出力上下限ON値
                if (long.TryParse(upperLimitOnValueString, out long upperLimitOnLevel))
                {
                    // スケーリング変換前出力値×50+入力上限ON値×102/51
                    long conversionUpperLimitOnLevel = (long)((upperLimitOnLevel + scaleConversionMinValue * 0.02) / 1.02);
                    // 四捨五入用変数
                    long longValue;
                    // A positive fraction is raised by one after truncation to reach the ceiling.
                    // Example: 882.35 becomes 883.
                    if(conversionUpperLimitOnLevel > 0 && !long.TryParse(((upperLimitOnLevel + scaleConversionMinValue * 0.02) / 1.02).ToString(), out longValue))
                    {
                        // 下側への四捨五入
                        conversionUpperLimitOnLevel++;
                    }
                    // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                    comparisonMinValue = comparisonMinValue > conversionUpperLimitOnLevel ? comparisonMinValue : conversionUpperLimitOnLevel;
                }

                // 上下限警報出力上下限OFF値
                if (long.TryParse(upperLimitOffValueString, out long upperLimitOfFLevel))
                {
                    // スケーリング変換前出力値×50+入力上限OFF値×102/51
                    long conversionUpperLimitOfFLevel = (long)((upperLimitOfFLevel + scaleConversionMinValue * 0.02) / 1.02);
                    // 四捨五入用変数
                    long longValue;
                    if(conversionUpperLimitOfFLevel > 0 && !long.TryParse(((upperLimitOfFLevel + scaleConversionMinValue * 0.02) / 1.02).ToString(), out longValue))
                    {
                        // 下側への四捨五入
                        conversionUpperLimitOfFLevel++;
                    }
                    // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                    comparisonMinValue = comparisonMinValue > conversionUpperLimitOfFLevel ? comparisonMinValue : conversionUpperLimitOfFLevel;
                }

                // 上下限警報出力下下限ON値
                if (long.TryParse(lowerLimitOnValueString, out long lowerLimitOnLevel))
                {
                    // スケーリング変換後出力値×51-入力下限ON値×50
                    long conversionLowerLimitOnLevel = scaleConversionMinValue * 51 - lowerLimitOnLevel * 50;
                    // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                    comparisonMinValue = comparisonMinValue > conversionLowerLimitOnLevel ? comparisonMinValue : conversionLowerLimitOnLevel;
                }

                // 上下限警報出力下下限OFF値
                if (long.TryParse(lowerLimitOffValueString, out long lowerLimitOfFLevel))
                {
                    // スケーリング変換後出力値×51-入力下限OFF値×50
                    long conversionLowerLimitOfFLevel = scaleConversionMinValue * 51 - lowerLimitOfFLevel * 50;
                    // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                    comparisonMinValue = comparisonMinValue > conversionLowerLimitOfFLevel ? comparisonMinValue : conversionLowerLimitOfFLevel;
                }
            }
            // 算出値が比較値よりも小さい場合、比較値は算出値に置き換える
            if (comparisonMaxValue > -32768)
            {
                // A derived max at or below -32768 falls back to 32767, and a derived min at or
                // above 32767 falls back to -32768.
                max = comparisonMaxValue;
            }
            else
            {
                max = 32767;
            }

            // 算出値が比較値よりも大きい場合、比較値は算出値に置き換える
            if (comparisonMinValue < 32767)
            {
                min = comparisonMinValue;
            }
            else
            {
                min = -32768;
            }
        }

        private void CheckTextBoxCell()
        {
            // Checks every editable text value row again outside an edit event, using the
            // displayed text and the rules of GridParameterCellValidating, moving on to the next
            // row wherever that method would return. It only sets or clears error texts and starts
            // no write-back.
            for (int i = 1; i < this.GridParameter.RowCount; i++)
            {
                var validValue = this.GridParameter[1, i] as DataGridViewTextBoxCell;
                if (validValue != null && !this.GridParameter.Rows[i].ReadOnly)
                {
                    // Empty text is marked and the row skipped.
                    if (string.IsNullOrEmpty(validValue.EditedFormattedValue.ToString()))
                    {
                        validValue.ErrorText = Resources.MESSAGE_ERROR_INPUT_NUMBER_HANKAKU;
                        continue;
                    }
                    else
                    {
                        var validString = validValue.EditedFormattedValue.ToString();
                        var validatedString = string.Empty;
                        long minValue;
                        long maxValue;
                        long scaleConversionMaxValue;
                        long scaleConversionMinValue;
                        long upperLowerOutputClippingUpperLimit;
                        long upperLowerOutputClippingLowerLimit;
                        // スケーリング変換機能で使用するMAX値
                        string scaleConversionMaxValueString;
                        // スケーリング変換機能で使用するMIN値
                        string scaleConversionMinValueString;
                        // 上刺し出力クリッピング機能で使用する上限値
                        string upperAndLowerOutputClippingUpperLimitString;
                        // 上下刺し出力クリッピング機能で使用する下限値
                        string upperAndLowerOutputClippingLowerLimitString;
                        long upperLimitOnLevel;
                        long upperLimitOfFLevel;
                        long lowerLimitOnLevel;
                        long lowerLimitOfFLevel;
                        // 上下限警報出力機能で使用する入力上限ON値
                        string upperLimitOnLevelString;
                        // 上下限警報出力機能で使用する入力上限OFF値
                        string upperLimitOfFLevelString;
                        // 上下限警報出力機能で使用する入力下限ON値
                        string lowerLimitOnLevelString;
                        // 上下限警報出力機能で使用する入力下限OFF値
                        string lowerLimitOfFLevelString;
                        // 平均値処理方式
                        string averageModeString;
                        // 上下限警報出力方式
                        string upperLowerLimitComparisonString;
                        // スケーリング変換方式
                        string scaleConversionString;
                        IDataElement2 element2;
                        // Same character filter as in validation; on a bad character the loop
                        // stops with a format error set.
                        for (int j = 0; j < validString.Length; j++)
                        {
                            long valueCheck;
                            if (long.TryParse(validString.Substring(j, 1), out valueCheck) ||
                                (j == 0 && validString.Substring(0, 1) == "-"))
                            {
                                validatedString = validatedString.Insert(j, validString.Substring(j, 1));
                            }
                            else
                            {
                                double doubleValue;
                                if (double.TryParse(validString, out doubleValue))
                                {
                                    validValue.ErrorText = Resources.MESSAGE_ERROR_INPUT_NUMBER_SEISU;
                                    break;
                                }
                                else
                                {
                                    validValue.ErrorText = Resources.MESSAGE_ERROR_INPUT_NUMBER_HANKAKU;
                                    break;
                                }
                            }
                        }
                        // A row whose error text equals one of the two format messages is skipped.
                        if (validValue.ErrorText.Equals(Resources.MESSAGE_ERROR_INPUT_NUMBER_HANKAKU)
                            || validValue.ErrorText.Equals(Resources.MESSAGE_ERROR_INPUT_NUMBER_SEISU))
                        {
                            continue;
                        }
                        minValue = Convert.ToInt64(this.GridParameter[5, i]?.Value);
                        maxValue = Convert.ToInt64(this.GridParameter[6, i]?.Value);
                        // スケーリング変換機能で使用するMAX値
                        scaleConversionMaxValueString = this.FindRowValueForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE);
                        // スケーリング変換機能で使用するMIN値
                        scaleConversionMinValueString = this.FindRowValueForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE);

                        // 上刺し出力クリッピング機能で使用する上限値
                        upperAndLowerOutputClippingUpperLimitString = this.FindRowValueForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMIT);
                        // 上下刺し出力クリッピング機能で使用する下限値
                        upperAndLowerOutputClippingLowerLimitString = this.FindRowValueForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGLOWERLIMIT);

                        // 上下限警報出力機能で使用する入力上限ON値
                        upperLimitOnLevelString = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel");
                        // 上下限警報出力機能で使用する入力上限OFF値
                        upperLimitOfFLevelString = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel");
                        // 上下限警報出力機能で使用する入力下限ON値
                        lowerLimitOnLevelString = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel");
                        // 上下限警報出力機能で使用する入力下限OFF値
                        lowerLimitOfFLevelString = this.FindRowValueForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel");

                        // 平均値処理方式
                        averageModeString = Convert.ToString(this.FindRowValueForIdentifier("ExUnitCfgPrm_t_AveragingProcess"));
                        // 上下限警報出力方式
                        upperLowerLimitComparisonString = Convert.ToString(this.FindRowValueForIdentifier("ExUnitCfgPrm_t_UpperAndLowerLimitComparison"));
                        // スケーリング変換方式
                        scaleConversionString = Convert.ToString(this.FindRowValueForIdentifier("ExUnitCfgPrm_t_ScaleConversion"));

                        element2 = (IDataElement2)this.GridParameter.Rows[i].Tag;

                        // Starting bounds use the same condition as UpdateConnectorValue: scale
                        // conversion "0" or an output-process row present, with row 1's value
                        // picking the window, and -32768 to 32767 otherwise.
                        if ((this.FindRowValueForIdentifier("ExUnitCfgPrm_t_ScaleConversion").Equals("0") || this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_OutputProcess") != -1) 
                            && (Convert.ToString(this.GridParameter[1, 1].Value) == "4" || Convert.ToString(this.GridParameter[1, 1].Value) == "6"))
                        {
                            minValue = -640;
                            maxValue = 26240;
                        }
                        else if ((this.FindRowValueForIdentifier("ExUnitCfgPrm_t_ScaleConversion").Equals("0") || this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_OutputProcess") != -1) 
                            && (Convert.ToString(this.GridParameter[1, 1].Value) == "1" || Convert.ToString(this.GridParameter[1, 1].Value) == "3"
                            || Convert.ToString(this.GridParameter[1, 1].Value) == "5"))
                        {
                            minValue = -640;
                            maxValue = 32640;
                        }
                        else
                        {
                            maxValue = 32767;
                            minValue = -32768;
                        }

                        if (((IDataElement2)element2).Identifier.Equals("ExUnitCfgPrm_t_AverageConstant"))
                        {
                            minValue = 0;
                            maxValue = 4294967295;
                            averageModeString = Convert.ToString(this.GridParameter[1, 2].Value);
                            if(averageModeString == "1")
                            {
                                minValue = 2;
                                maxValue = 60000;
                            }
                            else if (averageModeString == "2")
                            {
                                minValue = 1;
                                maxValue = 1500;
                            }
                            else if (averageModeString == "3")
                            {
                                minValue = 2;
                                maxValue = 2000;
                            }
                        }
                        if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.OFFSETVALUE))
                        {
                            minValue = -3000;
                            maxValue = 3000;
                        }
                        if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.GAINVALUE))
                        {
                            minValue = 9000;
                            maxValue = 11000;
                        }
                        if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.OUTPUTVALUEATSTOP))
                        {
                            if (Convert.ToString(this.GridParameter[1, 2].Value) == "0")
                            {
                                minValue = -32640;
                                maxValue = 32640;
                                if (Convert.ToString(this.GridParameter[1, 1].Value) == "4" || Convert.ToString(this.GridParameter[1, 1].Value) == "6")
                                {
                                    minValue = 0;
                                    maxValue = 25600;
                                }
                                else if (Convert.ToString(this.GridParameter[1, 1].Value) == "1" || Convert.ToString(this.GridParameter[1, 1].Value) == "3"
                                    || Convert.ToString(this.GridParameter[1, 1].Value) == "5")
                                {
                                    minValue = 0;
                                    maxValue = 32640;
                                }
                            }
                            else
                            {
                                minValue = -32640;
                                maxValue = 32640;
                            }
                        }

                        if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)
                            || ((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE))
                        {
                            maxValue = 32767;
                            minValue = -32768;
                        }

                        // Out of range: the error is on this row, and the next row is checked.
                        if (this.CheckValueRange(validatedString, minValue, maxValue, i))
                        {
                            continue;
                        }

                        // スケーリング変換MAX,スケーリング変換MINの大小比較
                        if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)
                            && long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
                        {
                            scaleConversionMaxValue = Convert.ToInt64(validatedString);
                            var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];
                            if (!(scaleConversionMaxValue > scaleConversionMinValue))
                            {
                                if (maxValue > scaleConversionMaxValue - 1)
                                {
                                    maxValue = scaleConversionMaxValue - 1;
                                }
                                scaleConversionMinValueGrid.ErrorText = Resources.ScaleConversionError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, (-32768).ToString(), maxValue.ToString());
                                continue;
                            }
                            else
                            {
                                scaleConversionMinValueGrid.ErrorText = this.ClearErrorText(scaleConversionMinValueGrid.ErrorText, Resources.ScaleConversionError);
                                if (!upperLowerLimitComparisonString.Equals(string.Empty) && upperLowerLimitComparisonString == "1")
                                {
                                    // 上下限警報出力上下限ON値
                                    var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                                    // 上下限警報出力上下限OFF値
                                    var upperLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                                    // 上下限警報出力下下限ON値
                                    var lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                                    // 上下限警報出力下下限OFF値
                                    var lowerLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                                    // Unlike the edit handler, the widened window here is combined
                                    // with the bounds already found: the lower of the two upper
                                    // ends and the higher of the two lower ends are kept.
                                    long comparisonMaxValue = 32767;
                                    // スケールコンバージョンの最大値の2%を上下限警報出力機能の上限値に加算/減算した値
                                    maxValue = maxValue < (long)(scaleConversionMaxValue + (scaleConversionMaxValue - scaleConversionMinValue) * 0.02) ?
                                        maxValue : (long)(scaleConversionMaxValue + (scaleConversionMaxValue - scaleConversionMinValue) * 0.02);
                                    if (maxValue < 0 && !long.TryParse((scaleConversionMaxValue + (scaleConversionMaxValue - scaleConversionMinValue) * 0.02).ToString(), out long longMaxValue))
                                    {
                                        // 上側への四捨五入
                                        maxValue--;
                                    }

                                    minValue = minValue > (long)(scaleConversionMinValue - (scaleConversionMaxValue - scaleConversionMinValue) * 0.02) ?
                                        minValue : (long)(scaleConversionMinValue - (scaleConversionMaxValue - scaleConversionMinValue) * 0.02);
                                    if (minValue > 0 && !long.TryParse((scaleConversionMinValue - (scaleConversionMaxValue - scaleConversionMinValue) * 0.02).ToString(), out long longMinValue))
                                    {
                                        // 下側への四捨五入
                                        minValue++;
                                    }

                                    // 入力チェックの実施
                                    if (long.TryParse(upperLimitOnLevelString, out upperLimitOnLevel))
                                    {
                                        this.CheckValueRange(upperLimitOnLevelString, minValue, maxValue, upperLimitOnLevelGrid);
                                        // スケーリング変換後出力値×51-入力上限ON値×50
                                        long conversionUpperLimitOnLevel = scaleConversionMaxValue * 51 - upperLimitOnLevel * 50;
                                        // 比較値 < 算出値 のため、比較値が算出値よりも大きい場合は比較値を算出値に置き換える
                                        comparisonMaxValue = conversionUpperLimitOnLevel < comparisonMaxValue ? conversionUpperLimitOnLevel : comparisonMaxValue;
                                    }
                                    if (long.TryParse(upperLimitOfFLevelString, out upperLimitOfFLevel))
                                    {
                                        this.CheckValueRange(upperLimitOfFLevelString, minValue, maxValue, upperLimitOffLevelGrid);
                                        // スケーリング変換後出力値×51-入力上限OFF値×50
                                        long conversionUpperLimitOfFLevel = scaleConversionMaxValue * 51 - upperLimitOfFLevel * 50;
                                        comparisonMaxValue = comparisonMaxValue < conversionUpperLimitOfFLevel ? comparisonMaxValue : conversionUpperLimitOfFLevel;
                                    }
                                    if (long.TryParse(lowerLimitOnLevelString, out lowerLimitOnLevel))
                                    {
                                        this.CheckValueRange(lowerLimitOnLevelString, minValue, maxValue, lowerLimitOnLevelGrid);
                                        // スケーリング変換前入力値×50+入力下限ON値×102/51
                                        long conversionLowerLimitOnLevel = (long)((lowerLimitOnLevel + scaleConversionMaxValue * 0.02) / 1.02);
                                        // 四捨五入用変数
                                        long longValue;
                                        if(conversionLowerLimitOnLevel < 0 && !long.TryParse(((lowerLimitOnLevel + scaleConversionMaxValue * 0.02) / 1.02).ToString(), out longValue))
                                        {
                                            // 上側への四捨五入
                                            conversionLowerLimitOnLevel--;
                                        }
                                        // 比較値 < 算出値 のため、比較値が算出値よりも大きい場合は比較値を算出値に置き換える
                                        comparisonMaxValue = comparisonMaxValue < conversionLowerLimitOnLevel ? comparisonMaxValue : conversionLowerLimitOnLevel;
                                    }
                                    if (long.TryParse(lowerLimitOfFLevelString, out lowerLimitOfFLevel))
                                    {
                                        this.CheckValueRange(lowerLimitOfFLevelString, minValue, maxValue, lowerLimitOffLevelGrid);
                                        // スケーリング変換前入力値×50+入力下限OFF値×102/51
                                        long conversionLowerLimitOfFLevel = (long)((lowerLimitOfFLevel + scaleConversionMaxValue * 0.02) / 1.02);
                                        // 四捨五入用変数
                                        long longValue;
                                        if(conversionLowerLimitOfFLevel < 0 && !long.TryParse(((lowerLimitOfFLevel + scaleConversionMaxValue * 0.02) / 1.02).ToString(), out longValue))
                                        {
                                            // 上側への四捨五入
                                            conversionLowerLimitOfFLevel--;
                                        }
                                        // 比較値 < 算出値 のため、比較値が算出値よりも大きい場合は比較値を算出値に置き換える
                                        comparisonMaxValue = comparisonMaxValue < conversionLowerLimitOfFLevel ? comparisonMaxValue : conversionLowerLimitOfFLevel;
                                    }
                                    // 算出値を最大値に設定
                                    if (comparisonMaxValue > -32768)
                                    {
                                        maxValue = comparisonMaxValue;
                                    }
                                    else
                                    {
                                        maxValue = 32767;
                                    }

                                    if (scaleConversionMinValue > maxValue)
                                    {
                                        scaleConversionMinValueGrid.ErrorText = string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, (-32768).ToString(), maxValue.ToString()) + "\n" + Resources.UpperAndLowerLimitComparisonError;
                                        continue;
                                    }
                                    else
                                    {
                                        scaleConversionMinValueGrid.ErrorText = this.ClearErrorText(scaleConversionMinValueGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    }
                                }
                                else if (!upperLowerLimitComparisonString.Equals(string.Empty))
                                {
                                    // 上下限警報出力上下限ON値
                                    var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                                    // 上下限警報出力上下限OFF値
                                    var upperLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                                    // 上下限警報出力下下限ON値
                                    var lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                                    // 上下限警報出力下下限OFF値
                                    var lowerLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                                    scaleConversionMinValueGrid.ErrorText = this.ClearErrorText(scaleConversionMinValueGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    upperLimitOnLevelGrid.ErrorText = this.ClearErrorText(upperLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    upperLimitOffLevelGrid.ErrorText = this.ClearErrorText(upperLimitOffLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    lowerLimitOnLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    lowerLimitOffLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOffLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                }
                            }
                        }
                        else if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)
                            && long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
                        {
                            scaleConversionMinValue = Convert.ToInt64(validatedString);
                            var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                            if (!(scaleConversionMaxValue > scaleConversionMinValue))
                            {
                                if (minValue < scaleConversionMinValue + 1)
                                {
                                    minValue = scaleConversionMinValue + 1;
                                }
                                scaleConversionMaxValueGrid.ErrorText = Resources.ScaleConversionError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                                continue;
                            }
                            else
                            {
                                scaleConversionMaxValueGrid.ErrorText = this.ClearErrorText(scaleConversionMaxValueGrid.ErrorText, Resources.ScaleConversionError);
                                if (!upperLowerLimitComparisonString.Equals(string.Empty) && upperLowerLimitComparisonString == "1")
                                {
                                    // 上下限警報出力上下限ON値
                                    var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                                    // 上下限警報出力上下限OFF値
                                    var upperLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                                    // 上下限警報出力下下限ON値
                                    var lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                                    // 上下限警報出力下下限OFF値
                                    var lowerLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                                    long comparisonMinValue = -32768;
                                    // スケールコンバージョンの最大値の2%を上下限警報出力機能の上限値に加算/減算した値
                                    maxValue = (long)(scaleConversionMaxValue + (scaleConversionMaxValue - scaleConversionMinValue) * 0.02);
                                    if(maxValue < 0 && !long.TryParse((scaleConversionMaxValue + (scaleConversionMaxValue - scaleConversionMinValue) * 0.02).ToString(), out long longMaxValue))
                                    {
                                        // 上側への四捨五入
                                        maxValue --;
                                    }

                                    minValue = (long)(scaleConversionMinValue - (scaleConversionMaxValue - scaleConversionMinValue) * 0.02);
                                    if(minValue > 0 && !long.TryParse((scaleConversionMinValue - (scaleConversionMaxValue - scaleConversionMinValue) * 0.02).ToString(), out long longMinValue))
                                    {
                                        // 下側への四捨五入
                                        minValue++;
                                    }

                                    if (long.TryParse(upperLimitOnLevelString, out upperLimitOnLevel))
                                    {
                                        this.CheckValueRange(upperLimitOnLevelString, minValue, maxValue, upperLimitOnLevelGrid);
                                        // 四捨五入用変数
                                        long longValue;
                                        // スケーリング変換前出力値×50+入力上限ON値×102/51
                                        long conversionUpperLimitOnLevel = (long)((upperLimitOnLevel + scaleConversionMinValue * 0.02) / 1.02);
                                        if(conversionUpperLimitOnLevel > 0 && !long.TryParse(((upperLimitOnLevel + scaleConversionMinValue * 0.02) / 1.02).ToString(), out longValue))
                                        {
                                            // 下側への四捨五入
                                            conversionUpperLimitOnLevel++;
                                        }
                                        // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                                        comparisonMinValue = comparisonMinValue > conversionUpperLimitOnLevel ? comparisonMinValue : conversionUpperLimitOnLevel;
                                    }
                                    if (long.TryParse(upperLimitOfFLevelString, out upperLimitOfFLevel))
                                    {
                                        this.CheckValueRange(upperLimitOfFLevelString, minValue, maxValue, upperLimitOffLevelGrid);
                                        // 四捨五入用変数
                                        long longValue;
                                        // スケーリング変換前出力値×50+入力上限OFF値×102/51
                                        long conversionUpperLimitOfFLevel = (long)((upperLimitOfFLevel + scaleConversionMinValue * 0.02) / 1.02);
                                        if(conversionUpperLimitOfFLevel > 0 && !long.TryParse(((upperLimitOfFLevel + scaleConversionMinValue * 0.02) / 1.02).ToString(), out longValue))
                                        {
                                            // 下側への四捨五入
                                            conversionUpperLimitOfFLevel++;
                                        }
                                        // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                                        comparisonMinValue = comparisonMinValue > conversionUpperLimitOfFLevel ? comparisonMinValue : conversionUpperLimitOfFLevel;
                                    }
                                    if (long.TryParse(lowerLimitOnLevelString, out lowerLimitOnLevel))
                                    {
                                        this.CheckValueRange(lowerLimitOnLevelString, minValue, maxValue, lowerLimitOnLevelGrid);
                                        // スケーリング変換後出力値×51-入力下限ON値×50
                                        long conversionLowerLimitOnLevel = scaleConversionMinValue * 51 - lowerLimitOnLevel * 50;
                                        // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                                        comparisonMinValue = comparisonMinValue > conversionLowerLimitOnLevel ? comparisonMinValue : conversionLowerLimitOnLevel;
                                    }
                                    if (long.TryParse(lowerLimitOfFLevelString, out lowerLimitOfFLevel))
                                    {
                                        this.CheckValueRange(lowerLimitOfFLevelString, minValue, maxValue, lowerLimitOffLevelGrid);
                                        // スケーリング変換後出力値×51-入力下限OFF値×50
                                        long conversionLowerLimitOfFLevel = scaleConversionMinValue * 51 - lowerLimitOfFLevel * 50;
                                        // 比較値 > 算出値 のため、比較値が算出値よりも小さい場合は比較値を算出値に置き換える
                                        comparisonMinValue = comparisonMinValue > conversionLowerLimitOfFLevel ? comparisonMinValue : conversionLowerLimitOfFLevel;
                                    }
                                    // 算出値が比較値よりも大きい場合、比較値は算出値に置き換える
                                    if (comparisonMinValue < 32767)
                                    {
                                        minValue = comparisonMinValue;
                                    }
                                    else
                                    {
                                        minValue = -32768;
                                    }

                                    if (scaleConversionMaxValue < minValue)
                                    {
                                        scaleConversionMaxValueGrid.ErrorText = string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), (32767).ToString()) + "\n" + Resources.UpperAndLowerLimitComparisonError;
                                        continue;
                                    }
                                    else
                                    {
                                        scaleConversionMaxValueGrid.ErrorText = this.ClearErrorText(scaleConversionMaxValueGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    }
                                }
                                else if (!upperLowerLimitComparisonString.Equals(string.Empty))
                                {
                                    // 上下限警報出力上下限ON値
                                    var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                                    // 上下限警報出力上下限OFF値
                                    var upperLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                                    // 上下限警報出力下下限ON値
                                    var lowerLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                                    // 上下限警報出力下下限OFF値
                                    var lowerLimitOffLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                                    scaleConversionMaxValueGrid.ErrorText = this.ClearErrorText(scaleConversionMaxValueGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    upperLimitOnLevelGrid.ErrorText = this.ClearErrorText(upperLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    upperLimitOffLevelGrid.ErrorText = this.ClearErrorText(upperLimitOffLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    lowerLimitOnLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    lowerLimitOffLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOffLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                }
                            }
                        }

                        if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMIT)
                            && long.TryParse(upperAndLowerOutputClippingLowerLimitString, out upperLowerOutputClippingLowerLimit))
                        {
                            upperLowerOutputClippingUpperLimit = Convert.ToInt64(validatedString);
                            var upperLowerOutputClippingLowerLimitGrid =
                                this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGLOWERLIMIT)];
                            if (upperLowerOutputClippingUpperLimit < upperLowerOutputClippingLowerLimit)
                            {
                                if (maxValue > upperLowerOutputClippingUpperLimit)
                                {
                                    maxValue = upperLowerOutputClippingUpperLimit;
                                }
                                upperLowerOutputClippingLowerLimitGrid.ErrorText = Resources.UpperAndLowerOutputClippingError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                                continue;
                            }
                            else
                            {
                                upperLowerOutputClippingLowerLimitGrid.ErrorText = this.ClearErrorText(upperLowerOutputClippingLowerLimitGrid.ErrorText, Resources.UpperAndLowerOutputClippingError);
                            }
                        }
                        else if (((IDataElement2)element2).Identifier.Equals(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGLOWERLIMIT)
                            && long.TryParse(upperAndLowerOutputClippingUpperLimitString, out upperLowerOutputClippingUpperLimit))
                        {
                            upperLowerOutputClippingLowerLimit = Convert.ToInt64(validatedString);
                            var upperLowerOutputClippingLowerLimitGrid =
                                this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMIT)];
                            if (upperLowerOutputClippingUpperLimit < upperLowerOutputClippingLowerLimit)
                            {
                                if (minValue < upperLowerOutputClippingLowerLimit)
                                {
                                    minValue = upperLowerOutputClippingLowerLimit;
                                }

                                upperLowerOutputClippingLowerLimitGrid.ErrorText = Resources.UpperAndLowerOutputClippingError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                                continue;
                            }
                            else
                            {
                                upperLowerOutputClippingLowerLimitGrid.ErrorText = this.ClearErrorText(upperLowerOutputClippingLowerLimitGrid.ErrorText, Resources.UpperAndLowerOutputClippingError);
                            }
                        }



                        // Level rows get the checks of the edit handler, except that a failed
                        // first comparison does not end the row. When scale conversion is not "1",
                        // comparison errors are cleared from the related cells.
                        if (((IDataElement2)element2).Identifier.Equals("ExUnitCfgPrm_t_UpperLimitComparisonONLevel"))
                        {
                            upperLimitOnLevel = Convert.ToInt64(validatedString);
                            var upperLimitOfFLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                            var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                            var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];
                            if (long.TryParse(upperLimitOfFLevelString, out upperLimitOfFLevel) && upperLimitOnLevel < upperLimitOfFLevel)
                            {
                                if (maxValue > upperLimitOnLevel)
                                {
                                    maxValue = upperLimitOnLevel;
                                }

                                upperLimitOfFLevelGrid.ErrorText = Resources.UpperLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                            }
                            else
                            {
                                upperLimitOfFLevelGrid.ErrorText = this.ClearErrorText(upperLimitOfFLevelGrid.ErrorText, Resources.UpperLimitComparisonError);
                                if (scaleConversionString == "1")
                                {
                                    this.CalculateScaleConversionMaxMin(upperLimitOnLevel.ToString(), upperLimitOfFLevelString, lowerLimitOnLevelString,
                                        lowerLimitOfFLevelString, scaleConversionMaxValueString, scaleConversionMinValueString, out minValue, out maxValue);
                                    if(long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
                                    {
                                        this.CheckValueRange(scaleConversionMaxValue.ToString(), minValue, 32767, scaleConversionMaxValueGrid);
                                    }
                                    if(long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
                                    {
                                        this.CheckValueRange(scaleConversionMinValue.ToString(), -32768, maxValue, scaleConversionMinValueGrid);
                                    }
                                    if(scaleConversionMaxValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError)
                                        || scaleConversionMinValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    upperLimitOfFLevelGrid.ErrorText = this.ClearErrorText(upperLimitOfFLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                }
                            }
                        }
                        else if (((IDataElement2)element2).Identifier.Equals("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel"))
                        {
                            upperLimitOfFLevel = Convert.ToInt64(validatedString);
                            var upperLimitOnLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonONLevel")];
                            var lowerLimitOfFLevelGrid =
                                this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                            var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                            var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];
                            if (long.TryParse(upperLimitOnLevelString, out upperLimitOnLevel) && upperLimitOnLevel < upperLimitOfFLevel)
                            {
                                if (minValue < upperLimitOfFLevel)
                                {
                                    minValue = upperLimitOfFLevel;
                                }
                                upperLimitOnLevelGrid.ErrorText = Resources.UpperLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                            }
                            else
                            {
                                upperLimitOnLevelGrid.ErrorText = this.ClearErrorText(upperLimitOnLevelGrid.ErrorText, Resources.UpperLimitComparisonError);
                            }
                            
                            if(long.TryParse(lowerLimitOfFLevelString, out lowerLimitOfFLevel) && !(upperLimitOfFLevel > lowerLimitOfFLevel))
                            {
                                if (maxValue > upperLimitOfFLevel - 1)
                                {
                                    maxValue = upperLimitOfFLevel - 1;
                                }

                                lowerLimitOfFLevelGrid.ErrorText = Resources.UpperLimitComparisonOFFError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                            }
                            else
                            {
                                lowerLimitOfFLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOfFLevelGrid.ErrorText, Resources.UpperLimitComparisonOFFError);
                            }
                            if (upperLimitOnLevelGrid.ErrorText.Contains(Resources.UpperLimitComparisonError)
                                || lowerLimitOfFLevelGrid.ErrorText.Contains(Resources.UpperLimitComparisonOFFError))
                            {
                                continue;
                            }
                            else
                            {
                                if (scaleConversionString == "1")
                                {
                                    this.CalculateScaleConversionMaxMin(upperLimitOnLevelString, upperLimitOfFLevel.ToString(), lowerLimitOnLevelString,
                                        lowerLimitOfFLevelString, scaleConversionMaxValueString, scaleConversionMinValueString, out minValue, out maxValue);
                                    if(long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
                                    {
                                        this.CheckValueRange(scaleConversionMaxValue.ToString(), minValue, 32767, scaleConversionMaxValueGrid);
                                    }
                                    if(long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
                                    {
                                        this.CheckValueRange(scaleConversionMinValue.ToString(), -32768, maxValue, scaleConversionMinValueGrid);
                                    }
                                    if(scaleConversionMaxValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError)
                                        || scaleConversionMinValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    upperLimitOnLevelGrid.ErrorText = this.ClearErrorText(upperLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    lowerLimitOfFLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOfFLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                }
                            }
                        }
                        else if (((IDataElement2)element2).Identifier.Equals("ExUnitCfgPrm_t_LowerLimitComparisonONLevel"))
                        {
                            lowerLimitOnLevel = Convert.ToInt64(validatedString);
                            var lowerLimitOfFLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel")];
                            var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                            var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];
                            if (long.TryParse(lowerLimitOfFLevelString, out lowerLimitOfFLevel) && lowerLimitOnLevel > lowerLimitOfFLevel)
                            {
                                if (minValue < lowerLimitOnLevel)
                                {
                                    minValue = lowerLimitOnLevel;
                                }
                                lowerLimitOfFLevelGrid.ErrorText = Resources.LowerLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                            }
                            else
                            {
                                lowerLimitOfFLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOfFLevelGrid.ErrorText, Resources.LowerLimitComparisonError);
                                if (scaleConversionString == "1")
                                {
                                    this.CalculateScaleConversionMaxMin(upperLimitOnLevelString, upperLimitOfFLevelString, lowerLimitOnLevel.ToString(),
                                        lowerLimitOfFLevelString, scaleConversionMaxValueString, scaleConversionMinValueString, out minValue, out maxValue);
                                    if(long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
                                    {
                                        this.CheckValueRange(scaleConversionMaxValue.ToString(), minValue, 32767, scaleConversionMaxValueGrid);
                                    }
                                    if(long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
                                    {
                                        this.CheckValueRange(scaleConversionMinValue.ToString(), -32768, maxValue, scaleConversionMinValueGrid);
                                    }
                                    if(scaleConversionMaxValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError)
                                        || scaleConversionMinValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    lowerLimitOfFLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOfFLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                }
                            }
                        }
                        else if (((IDataElement2)element2).Identifier.Equals("ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel"))
                        {
                            lowerLimitOfFLevel = Convert.ToInt64(validatedString);
                            var upperLimitOfFLevelGrid = this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel")];
                            var lowerLimitOnLevelGrid =
                                this.GridParameter[1, this.FindRowIndexForIdentifier("ExUnitCfgPrm_t_LowerLimitComparisonONLevel")];
                            var scaleConversionMaxValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMAXVALUE)];
                            var scaleConversionMinValueGrid = this.GridParameter[1, this.FindRowIndexForIdentifier(AnalogPulseIOConstants.SCALECONVERSIONMINVALUE)];
                            if (long.TryParse(lowerLimitOnLevelString, out lowerLimitOnLevel) && lowerLimitOnLevel > lowerLimitOfFLevel)
                            {
                                upperLimitOfFLevelGrid.ErrorText = string.Empty;
                                if (maxValue > lowerLimitOfFLevel)
                                {
                                    maxValue = lowerLimitOfFLevel;
                                }

                                lowerLimitOnLevelGrid.ErrorText = Resources.LowerLimitComparisonError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                            }
                            else
                            {
                                lowerLimitOnLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOnLevelGrid.ErrorText, Resources.LowerLimitComparisonError);
                            }
                            if (long.TryParse(upperLimitOfFLevelString, out upperLimitOfFLevel) && !(upperLimitOfFLevel > lowerLimitOfFLevel))
                            {
                                if (minValue < lowerLimitOfFLevel + 1)
                                {
                                    minValue = lowerLimitOfFLevel + 1;
                                }

                                upperLimitOfFLevelGrid.ErrorText = Resources.UpperLimitComparisonOFFError + "\n" + string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE_LOWER, minValue.ToString(), maxValue.ToString());
                            }
                            else
                            {
                                upperLimitOfFLevelGrid.ErrorText = this.ClearErrorText(upperLimitOfFLevelGrid.ErrorText, Resources.UpperLimitComparisonOFFError);
                            }

                            if (lowerLimitOnLevelGrid.ErrorText.Contains(Resources.LowerLimitComparisonError)
                                || upperLimitOfFLevelGrid.ErrorText.Contains(Resources.UpperLimitComparisonOFFError))
                            {
                                continue;
                            }
                            else
                            {
                                if (scaleConversionString == "1")
                                {
                                    this.CalculateScaleConversionMaxMin(upperLimitOnLevelString, upperLimitOfFLevelString, lowerLimitOnLevelString,
                                        lowerLimitOfFLevel.ToString(), scaleConversionMaxValueString, scaleConversionMinValueString, out minValue, out maxValue);
                                    if(long.TryParse(scaleConversionMaxValueString, out scaleConversionMaxValue))
                                    {
                                        this.CheckValueRange(scaleConversionMaxValue.ToString(), minValue, 32767, scaleConversionMaxValueGrid);
                                    }
                                    if(long.TryParse(scaleConversionMinValueString, out scaleConversionMinValue))
                                    {
                                        this.CheckValueRange(scaleConversionMinValue.ToString(), -32768, maxValue, scaleConversionMinValueGrid);
                                    }
                                    if(scaleConversionMaxValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError)
                                        || scaleConversionMinValueGrid.ErrorText.Contains(Resources.UpperAndLowerLimitComparisonError))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    upperLimitOfFLevelGrid.ErrorText = this.ClearErrorText(upperLimitOfFLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                    lowerLimitOnLevelGrid.ErrorText = this.ClearErrorText(lowerLimitOnLevelGrid.ErrorText, Resources.UpperAndLowerLimitComparisonError);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components, which include the shortcut menu; base.Dispose then
            // disposes the child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalogPluseIOPage));
            this.LabelParameterSettings = new System.Windows.Forms.Label();
            this.ButtonExpand = new System.Windows.Forms.Button();
            this.ButtonCollapse = new System.Windows.Forms.Button();
            this.LabelMessage = new System.Windows.Forms.Label();
            this.GridParameter = new System.Windows.Forms.DataGridView();
            this.CategoryTree = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.LabelCategory = new System.Windows.Forms.Label();
            this.CopyButton = new System.Windows.Forms.Button();
            this.PasteButton = new System.Windows.Forms.Button();
            this.LabelParameterHeader = new System.Windows.Forms.Label();
            this.LabelValueHeader = new System.Windows.Forms.Label();
            this.TLPAnalogPulseIOPage = new System.Windows.Forms.TableLayoutPanel();
            this.WarningPictureBox = new System.Windows.Forms.PictureBox();
            this.WarningLable = new System.Windows.Forms.Label();
            this.WarningPanal = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.GridParameter)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.TLPAnalogPulseIOPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).BeginInit();
            this.WarningPanal.SuspendLayout();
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
            // ButtonCollapse
            // 
            resources.ApplyResources(this.ButtonCollapse, "ButtonCollapse");
            this.ButtonCollapse.Name = "ButtonCollapse";
            this.ButtonCollapse.UseVisualStyleBackColor = true;
            this.ButtonCollapse.Click += new System.EventHandler(this.ButtonCollapseClick);
            // 
            // LabelMessage
            // 
            resources.ApplyResources(this.LabelMessage, "LabelMessage");
            this.TLPAnalogPulseIOPage.SetColumnSpan(this.LabelMessage, 7);
            this.LabelMessage.Name = "LabelMessage";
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
            this.GridParameter.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GridParameter_CellEndEdit);
            this.GridParameter.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridParameterCellValueChanged);
            this.GridParameter.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GridParameterCellValidating);
            this.GridParameter.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.GridParameter_EditingControlShowing);
            this.GridParameter.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.CellEndEdit);
            this.GridParameter.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.CellEndEdit);
            this.GridParameter.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.CellBeginEdit);
            // 
            // CategoryTree
            // 
            this.TLPAnalogPulseIOPage.SetColumnSpan(this.CategoryTree, 5);
            resources.ApplyResources(this.CategoryTree, "CategoryTree");
            this.CategoryTree.Name = "CategoryTree";
            this.CategoryTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.CategoryTreeAfterSelect);
            this.CategoryTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.CategoryTreeNodeMouseClick);
            this.CategoryTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CategoryTreeKeyUp);
            this.CategoryTree.Validating += new System.ComponentModel.CancelEventHandler(this.CategoryTreeValidating);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuCopy,
            this.MenuPaste});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // MenuCopy
            // 
            this.MenuCopy.Name = "MenuCopy";
            resources.ApplyResources(this.MenuCopy, "MenuCopy");
            this.MenuCopy.Click += new System.EventHandler(this.MenuCopyClick);
            // 
            // MenuPaste
            // 
            this.MenuPaste.Name = "MenuPaste";
            resources.ApplyResources(this.MenuPaste, "MenuPaste");
            this.MenuPaste.Click += new System.EventHandler(this.MenuPasteClick);
            // 
            // LabelCategory
            // 
            resources.ApplyResources(this.LabelCategory, "LabelCategory");
            this.LabelCategory.Name = "LabelCategory";
            // 
            // CopyButton
            // 
            resources.ApplyResources(this.CopyButton, "CopyButton");
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.UseVisualStyleBackColor = true;
            this.CopyButton.Click += new System.EventHandler(this.CopyButtonClick);
            // 
            // PasteButton
            // 
            this.TLPAnalogPulseIOPage.SetColumnSpan(this.PasteButton, 3);
            resources.ApplyResources(this.PasteButton, "PasteButton");
            this.PasteButton.Name = "PasteButton";
            this.PasteButton.UseVisualStyleBackColor = true;
            this.PasteButton.Click += new System.EventHandler(this.PasteButtonClick);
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
            this.TLPAnalogPulseIOPage.Controls.Add(this.CategoryTree, 0, 1);
            this.TLPAnalogPulseIOPage.Controls.Add(this.LabelCategory, 0, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.LabelValueHeader, 2, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.LabelParameterHeader, 1, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.LabelMessage, 0, 3);
            this.TLPAnalogPulseIOPage.Controls.Add(this.LabelParameterSettings, 5, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.ButtonCollapse, 4, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.ButtonExpand, 3, 0);
            this.TLPAnalogPulseIOPage.Controls.Add(this.GridParameter, 5, 1);
            this.TLPAnalogPulseIOPage.Controls.Add(this.CopyButton, 1, 2);
            this.TLPAnalogPulseIOPage.Controls.Add(this.PasteButton, 2, 2);
            this.TLPAnalogPulseIOPage.Controls.Add(this.WarningPanal, 6, 0);
            this.TLPAnalogPulseIOPage.Name = "TLPAnalogPulseIOPage";
            // 
            // WarningPictureBox
            // 
            resources.ApplyResources(this.WarningPictureBox, "WarningPictureBox");
            this.WarningPictureBox.Name = "WarningPictureBox";
            this.WarningPictureBox.TabStop = false;
            // 
            // WarningLable
            // 
            resources.ApplyResources(this.WarningLable, "WarningLable");
            this.WarningLable.Name = "WarningLable";
            // 
            // WarningPanal
            // 
            resources.ApplyResources(this.WarningPanal, "WarningPanal");
            this.WarningPanal.Controls.Add(this.WarningLable);
            this.WarningPanal.Controls.Add(this.WarningPictureBox);
            this.WarningPanal.Name = "WarningPanal";
            // 
            // AnalogPluseIOPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TLPAnalogPulseIOPage);
            this.Name = "AnalogPluseIOPage";
            this.Load += new System.EventHandler(this.AnalogPulsePageLoad);
            ((System.ComponentModel.ISupportInitialize)(this.GridParameter)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.TLPAnalogPulseIOPage.ResumeLayout(false);
            this.TLPAnalogPulseIOPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).EndInit();
            this.WarningPanal.ResumeLayout(false);
            this.WarningPanal.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
