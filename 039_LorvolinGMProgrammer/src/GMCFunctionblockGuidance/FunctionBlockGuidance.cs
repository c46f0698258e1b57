/*
 * Presents a dialog for picking a library instruction, showing its documentation and collecting
 * its instance name, EN/ENO choice and operands into the GetFunctionBlock result. The constructor
 * gathers library function-block and function items into two case-insensitive dictionaries. It
 * then reads a language-specific CSV next to the entry assembly, filtered by project kind and
 * device type, and builds a three-level tree of category, subcategory and instruction from it.
 * Selecting a tree row resolves the instruction's signature through those dictionaries, then fills
 * the name box, the operand property grid, the comment and an HTML help page. Enter in the operand
 * grid is turned into a Down key through flags shared by ProcessCmdKey,
 * PgOperand_PropertyValueChanged and SelectedGridItemChanged. Window size, splitter positions and
 * operand-panel state are saved to GMOptionsHelper on maximize and close, and restored on Load.
 */
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.LibManEditor;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.Utilities;
using Microsoft.VisualBasic.FileIO;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCFunctionblockGuidance
{
    /// <summary>
    /// Dialog for selecting a library function block and entering its instance name and operands
    /// </summary>
    public partial class FunctionBlockGuidance : Form
    {
        #region Define
        /// <summary>
        /// Windows message id for system commands, with the maximize and restore command values
        /// that WndProc compares against WParam.
        /// </summary>
        private const int WMSYSCOMMAND = 0x112;
        private const int SCMAXIMIZE = 0xF030;
        private const int SCNORMALIMIZE = 0xF120;

        /// <summary>
        /// -1 and Guid.Empty are the values the constructor treats as having no project or object
        /// context.
        /// </summary>
        private int projectHandle = -1;
        private Guid objectGuid = Guid.Empty;
        /// <summary>
        /// Keyed by item name without regard to case, so a tree entry resolves whatever case the
        /// CSV uses. When two items share a name, the one added last is kept.
        /// </summary>
        private Dictionary<string, IInputAssistantItem> inputAssistantItemList = new Dictionary<string, IInputAssistantItem>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Keyed by each signature's original name. It is only consulted when the item dictionary
        /// has no entry for the selected instruction.
        /// </summary>
        private Dictionary<string, ISignature2> signatureList = new Dictionary<string, ISignature2>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Filled once by InitializeFunctionBlockTable. ReFillFunctionBlockList reads columns 0 to
        /// 3 by position and filters on a column named Name, so the CSV header must provide it.
        /// </summary>
        private DataTable functionBlockListFromLibraryFromCSV = null;
        /// <summary>
        /// Widths in pixels of the two panels of _scMain, kept between operand-panel toggles.
        /// panel2Size starts at 300 until Load restores a stored width or a collapse measures one.
        /// </summary>
        private int panel1Size = 0;
        /// <summary>
        /// Height of the upper (tree) panel of splitContainer1, as restored from options on Load.
        /// </summary>
        private int functionBlockHeight = 0;
        private int panel2Size = 300;

        /// <summary>
        /// Set while items are collected. ReadCSV reads it to decide which CSV column filters rows
        /// for library projects, so it must be set before the CSV is read.
        /// </summary>
        private bool hasRTEXLibrary = false;

        /// <summary>
        /// Language name used both in the CSV file name and in the help folder path.
        /// </summary>
        string language = "en";
        private string path = string.Empty;

        string defaultVariableName = "*".ToString();
        /// <summary>
        /// Attribute names read by GetAllVariables, the input order first and then the output
        /// order.
        /// </summary>
        string[] pinOrder = new string[] { "pin_presentation_order_inputs", "pin_presentation_order_outputs" };

        /// <summary>
        /// Flags result of the last AutoDeclare call. Callers test it with a bit mask for OK or
        /// Yes.
        /// </summary>
        GMCommonUtil.ResultOperationGridItem resultDialog = 0;

        GMProgrammerDefine.EditorImplementation implementation = 0;

        /// <summary>
        /// Set when Enter is pressed on a property row. It makes SelectedGridItemChanged skip a
        /// category row the cursor lands on afterwards.
        /// </summary>
        bool isEnterRelatedPressed = false;
        /// <summary>
        /// Set by any Enter keystroke. PgOperand_PropertyValueChanged uses it to tell an Enter
        /// commit from a focus-loss commit, and clears it after AutoDeclare runs.
        /// </summary>
        bool isEnterPressed = false;
        /// <summary>
        /// Set when a grid value is committed without Enter. Like the Enter flag, it lets a
        /// category row be skipped, and it is reset when a property row gets selected.
        /// </summary>
        bool isCommittedFromFocusLost = false;
        /// <summary>
        /// True while focus is outside the operand grid. It starts false, so Enter is handled until
        /// the grid has been left once.
        /// </summary>
        bool isLostFocus = false;

        #endregion

        #region Properties

        /// <summary>
        /// Result read by the caller after the dialog closes. It is created lazily and cleared on
        /// every selection change, so it only describes the row selected last.
        /// </summary>
        public FunctionBlock GetFunctionBlock { get; private set; } = null;

        #endregion

        #region Public

        /// <summary>
        /// When the handle is -1 or the guid is empty, only DialogResult is set to Cancel.
        /// InitializeComponent does not run and no list is loaded, so the caller must check
        /// DialogResult before showing the form.
        /// </summary>
        public FunctionBlockGuidance(int projectHandle, System.Guid objectGuid, bool eneno, GMProgrammerDefine.EditorImplementation implementation)
        {
            if (projectHandle == -1 || objectGuid == System.Guid.Empty)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.implementation = implementation;

                this.projectHandle = projectHandle;
                this.objectGuid = objectGuid;

                InitializeComponent();

                // Uses the OS culture when the application started with it, otherwise the
                // configured startup culture. Either way only the language name is kept.
                ComponentManager singleton = ComponentManager.Singleton;
                if (singleton.SameStartupCultureAsOS)
                {
                    this.language = CultureUtil.GetLanguageName(CultureInfo.CurrentCulture);
                }
                else
                {
                    this.language = CultureUtil.GetLanguageName(singleton.SpecificStartupCulture);
                }

                // The CSV catalog is looked up in the entry assembly's folder, not the current
                // directory.
                Assembly asm = Assembly.GetEntryAssembly();
                path = Path.GetDirectoryName(asm.Location);

                _chkENENO.Visible = eneno;

                // Removing the Overview tab hides it from view. _txtOverview stays a member and
                // still receives text in SetFunctionBlockDetails.
                _tbcReference.SuspendLayout();
                _tbcReference.TabPages.Remove(_tbpOverview);
                _tbcReference.ResumeLayout();

                // This order is needed: item collection sets hasRTEXLibrary before ReadCSV filters
                // rows by it. The tree is then built from the table, and the detail area starts
                // cleared with OK disabled.
                InitializeInputAssistantItemListList();
                InitializeFunctionBlockTable();
                ReFillFunctionBlockList();
                ClearFunctionBlockGuidance();
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Walks from the given object up through its parents and returns the first one whose type
        /// implements IApplicationObject, checking the starting object itself first. The loop ends
        /// as soon as an object has no parent, so the top-level object is never tested, and
        /// Guid.Empty is returned when no application is found.
        /// </summary>
        internal static System.Guid GetApplication(Guid objGuid, int nProjectHandle)
        {
            IMetaObjectStub metaObjectStub;
            IMetaObjectStub stub = SystemInstances.ObjectMgr.GetMetaObjectStub(nProjectHandle, objGuid);
            {
                metaObjectStub = stub;
            }

            while (metaObjectStub.ParentObjectGuid != Guid.Empty)
            {
                if (typeof(IApplicationObject).IsAssignableFrom(metaObjectStub.ObjectType))
                {
                    return metaObjectStub.ObjectGuid;
                }
                metaObjectStub = SystemInstances.ObjectMgr.GetMetaObjectStub(metaObjectStub.ProjectHandle, metaObjectStub.ParentObjectGuid);
            }

            return System.Guid.Empty;
        }

        /// <summary>
        /// Splits a comma-separated attribute value and trims each part, so "IN1, IN2 ,PT" gives
        /// IN1, IN2 and PT; empty parts stay as empty strings. It returns false with an empty list
        /// when the signature is null or lacks the attribute.
        /// </summary>
        internal static bool GetPinOrderFromAttribute(ISignature sign, string stAttributeName, out IList<string> orderedNames)
        {
            orderedNames = new LList<string>();

            if (sign == null || !sign.HasAttribute(stAttributeName))
            {
                return false;
            }

            string orderAttributeValue = sign.GetAttributeValue(stAttributeName);

            try
            {
                foreach (string p in orderAttributeValue.Split(new char[] { ',' }))
                {
                    orderedNames.Add(p.Trim());
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Protected

        /// <summary>
        /// Reacts to key-down and system-key-down messages. Enter, while the operand grid has not
        /// lost focus, is recorded and followed by a simulated Down key so the grid moves to the
        /// next operand. It returns false so the key still gets its normal handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                if (!isLostFocus && keyData == Keys.Return)
                {
                    isEnterPressed = true;
                    if (_pgOperand.SelectedGridItem != null)
                    {
                        if (_pgOperand.SelectedGridItem.GridItemType == GridItemType.Property)
                        {
                            isEnterRelatedPressed = true;
                        }
                    }
                    SendDownArrowKey();
                }
            }

            return false;
        }

        /// <summary>
        /// Before a maximize, the normal-state geometry is stored, because OnClosed only saves in
        /// the normal state. On restore, if a stored operand state exists and differs from the
        /// current one while the operand panel is collapsed, the window width is reset from the
        /// stored first-panel width.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WMSYSCOMMAND)
            {
                if (m.WParam.ToInt32() == SCMAXIMIZE)
                {
                    GMOptionsHelper.FBDialogSize = Size;
                    GMOptionsHelper.FBDialogPanel1Size = _scMain.Panel1.Size;
                    GMOptionsHelper.FBDialogOperand = _scMain.Panel2Collapsed;
                    GMOptionsHelper.FBDialogLocation = Location;
                    GMOptionsHelper.FBDialogPanel2Size = new System.Drawing.Size(panel2Size, Height);
                    GMOptionsHelper.FBDialogFunctionBlockHeight = splitContainer1.Panel1.Height;
                }

                if (m.WParam.ToInt32() == SCNORMALIMIZE)
                {
                    if (GMOptionsHelper.HasOperand() && _scMain.Panel2Collapsed != GMOptionsHelper.FBDialogOperand)
                    {
                        if (_scMain.Panel2Collapsed)
                        {
                            Size = new System.Drawing.Size(GMOptionsHelper.FBDialogPanel1Size.Width + 16, GMOptionsHelper.FBDialogSize.Height);
                            _scMain.Panel1.Size = GMOptionsHelper.FBDialogPanel1Size;
                            panel1Size = _scMain.Panel1.Width;
                        }
                    }
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Saves geometry only in the normal state, so closing while maximized keeps the values
        /// WndProc stored before maximizing.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                GMOptionsHelper.FBDialogSize = Size;
                GMOptionsHelper.FBDialogPanel1Size = _scMain.Panel1.Size;
                GMOptionsHelper.FBDialogOperand = _scMain.Panel2Collapsed;
                GMOptionsHelper.FBDialogLocation = Location;
                GMOptionsHelper.FBDialogPanel2Size = new System.Drawing.Size(panel2Size, Height);
                GMOptionsHelper.FBDialogFunctionBlockHeight = splitContainer1.Panel1.Height;
            }

            base.OnClosed(e);
        }

        #endregion

        #region Private

        /// <summary>
        /// Loads the function-block category first and the function category second. Because the
        /// dictionary is overwritten, a function replaces a function block with the same name.
        /// Errors go to the message service rather than propagating, so the dialog can open with a
        /// partial list.
        /// </summary>
        private void InitializeInputAssistantItemListList()
        {
            IInputAssistantCategory2 fbCategory =
                ComponentManager.Singleton.CreateInstance<IInputAssistantCategory2>(GMProgrammerGuidDefine.GUIDLIBRARYFUNCTIONBLOCKSINPUTASSISTANTCATEGORY);
            IInputAssistantCategory2 functionCategory =
                ComponentManager.Singleton.CreateInstance<IInputAssistantCategory2>(GMProgrammerGuidDefine.GUIDLIBRARYFUNCTIONSINPUTASSISTANTCATEGORY);

            IInputAssistantItem[] fbItems = ((IInputAssistantCategory)fbCategory).GetItems(true, projectHandle, objectGuid);
            IInputAssistantItem[] functionItems = ((IInputAssistantCategory)functionCategory).GetItems(true, projectHandle, objectGuid);

            try
            {
                foreach (IInputAssistantItem iIAItem in fbItems)
                {
                    // Exact, case-sensitive match on the item name. Any match turns on
                    // RTEX-specific row filtering in ReadCSV.
                    if (iIAItem.Name.Equals("IoDrvRTEX"))
                    {
                        hasRTEXLibrary = true;
                    }

                    GetIInputAssistantItem(iIAItem);
                }

                foreach (IInputAssistantItem iIAItem in functionItems)
                {
                    GetIInputAssistantItem(iIAItem);
                }
            }
            catch (Exception ex)
            {
                SystemInstances.Engine.MessageService.Error(ex.Message);
            }
        }

        /// <summary>
        /// Keeps the item under its name, and its signature under the signature's own name.
        /// </summary>
        private void GetIInputAssistantItem(IInputAssistantItem item)
        {
            if (item == null || string.IsNullOrEmpty(item.Name))
            {
                return;
            }

            inputAssistantItemList[item.Name] = item;

            // The signature is also kept under its own name, so an instruction found by its
            // original name resolves even where the item's display name differs.
            if (item is ISignatureInputAssistantItem signatureItem && signatureItem.Signature is ISignature2 signature
                && !string.IsNullOrEmpty(signature.OrgName) && !signatureList.ContainsKey(signature.OrgName))
            {
                signatureList.Add(signature.OrgName, signature);
            }
        }

        /// <summary>
        /// Without pin order, returns the signature's variables in declaration order, or an empty
        /// array for a null signature.
        /// </summary>
        private IVariable2[] GetAllVariables(int nProjectHandle, Guid objGuid, ISignature2 signature, bool bPinOrder)
        {
            List<IVariable2> variables = signature?.All?.OfType<IVariable2>().ToList() ?? new List<IVariable2>();
            if (!bPinOrder)
            {
                return variables.ToArray();
            }

            // Variables named in the pin order attributes come first, in that order; the others
            // keep their declaration order after them.
            List<string> orderedNames = new List<string>();
            foreach (string attribute in pinOrder)
            {
                if (GetPinOrderFromAttribute(signature, attribute, out IList<string> names))
                {
                    orderedNames.AddRange(names);
                }
            }

            // Names are matched without regard to case and use the first position they appear at.
            // For example, variables A, B, C, D with order C, A come out as C, A, B, D.
            return variables.Select((variable, index) => new { variable, index, order = orderedNames.FindIndex(name => string.Equals(name, variable.OrgName, StringComparison.OrdinalIgnoreCase)) })
                .OrderBy(x => x.order < 0 ? int.MaxValue : x.order).ThenBy(x => x.index)
                .Select(x => x.variable).ToArray();
        }

        /// <summary>
        /// Returns null when the view cannot be created or docked. Creating the factory is outside
        /// the try, so failures there reach the caller.
        /// </summary>
        private Control CreateView(ILibManItem libManItem, int nProjectHandle, Guid signatureObjectGuid, Guid controlGuid)
        {
            ILibManEditorViewFactory libManEditorViewFactory = ComponentManager.Singleton.CreateInstance<ILibManEditorViewFactory>(controlGuid);
            Control viewControl = null;
            try
            {
                viewControl = libManEditorViewFactory.CreateView(libManItem, nProjectHandle, signatureObjectGuid);
                viewControl.Dock = DockStyle.Fill;
            }
            catch
            {
                viewControl = null;
            }
            return viewControl;
        }

        /// <summary>
        /// Resets the result and the detail controls first, so any early return leaves the dialog
        /// empty with OK disabled. Category and subcategory rows also have two cells with a name,
        /// so they pass the cell check and only stop here when their text is not a known
        /// instruction.
        /// </summary>
        private void SetFunctionBlockDetails(int currentRowIndex)
        {
            if (GetFunctionBlock == null)
            {
                GetFunctionBlock = new FunctionBlock();
            }

            GetFunctionBlock.Clear();
            ClearFunctionBlockGuidance();

            TreeGridNode node = _tgvFunctionBlock.TreeGridView.GetNodeForRow(currentRowIndex);

            if (node == null)
            {
                return;
            }

            DataGridViewCellCollection cells = node.Cells;

            if (cells == null || cells.Count != 2 || !(cells[0].Value != null))
            {
                return;
            }

            string instructionName = cells[0].Value?.ToString();

            ISignature sign = null;
            int nKlammerPos = 0;
            if(instructionName == null)
            {
                return;
            }
            // Drops a bracketed suffix from the shown name, so "TON (Timer)" is looked up as
            // "TON".
            nKlammerPos = instructionName.IndexOf('(');
            if (nKlammerPos >= 0)
            {
                instructionName = instructionName.Substring(0, nKlammerPos).Trim();
            }
            // The item dictionary is tried first. An item found there that carries no signature
            // ends the method without falling back to the signature dictionary.
            if (inputAssistantItemList.ContainsKey(instructionName))
            {
                ISignatureInputAssistantItem signatureInputAssistantItem = inputAssistantItemList[instructionName] as ISignatureInputAssistantItem;
                if (signatureInputAssistantItem == null)
                {
                    return;
                }
                sign = signatureInputAssistantItem.Signature;
            }
            else if (signatureList.ContainsKey(instructionName))
            {
                sign = signatureList[instructionName];
            }
            else
            {
                return;
            }

            GetFunctionBlock.Type = sign.POUType;
            GetFunctionBlock.FunctionBlockName = sign.OrgName;
            // For a call, the instance name is proposed by CheckSignature against the active
            // application from the signature's name. Setting the text fires TxtName_TextChanged,
            // and the result is set again explicitly here.
            if (sign.POUType == Operator.Call)
            {
                _txtName.Text = GMCommonUtil.CheckSignature(SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication, sign.OrgName);
                _txtName.Enabled = true;
                GetFunctionBlock.InstanceName = _txtName.Text;
            }
            else if (sign.POUType == Operator.FBInstanceCall)
            {
                // For an instance call, only the part before the first dot seeds the instance
                // name, so "Axis.Power" proposes a name based on "Axis". FunctionBlockName becomes
                // the full stripped instruction name instead of the signature name. Other POU
                // types leave the name box disabled and empty.
                nKlammerPos = instructionName.IndexOf(".");
                if (nKlammerPos >= 0)
                {
                    _txtName.Text = GMCommonUtil.CheckSignature(SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication, instructionName.Substring(0, nKlammerPos).Trim());
                }
                else
                {
                    _txtName.Text = GMCommonUtil.CheckSignature(SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication, instructionName);
                }
                _txtName.Enabled = true;
                GetFunctionBlock.InstanceName = _txtName.Text;
                GetFunctionBlock.FunctionBlockName = instructionName;
            }
            _chkENENO.Enabled = true;

            // Only signatures that implement ISignature3 carry a comment; any other signature gets
            // an empty overview.
            _txtOverview.Text = typeof(ISignature3).IsAssignableFrom(sign.GetType()) ? ((ISignature3)sign).Comment : string.Empty;

            // Operands are added to the result that was just cleared, so they always match the
            // current selection.
            SetOperandList(sign);

            _btnOK.Enabled = true;

            // A new browser is created for each selection. ClearFunctionBlockGuidance, called
            // above, empties the document tab first, so only one browser is there at a time.
            WebBrowser webBrowser = new WebBrowser() { Dock = DockStyle.Fill };

            // Help pages are looked up in the program's root folder, where the instruction help
            // finds them too. Example: C:\Tool gives C:\Tool\Online Help\en\FBGuidance\TON.html.
            string guidancePath = Path.Combine(ComponentManager.Singleton.RootFolder, "Online Help", language, "FBGuidance");

            string documentPath = Path.Combine(guidancePath, string.Format("{0}.html", sign.OrgName));

            // An instance call uses the stripped instruction name for the page, so "Axis.Power"
            // looks for "Axis.Power.html" instead of the signature's file.
            if (sign.POUType == Operator.FBInstanceCall)
            {
                documentPath = Path.Combine(guidancePath, string.Format("{0}.html", instructionName));
            }

            webBrowser.Navigate(documentPath);
            webBrowser.AllowNavigation = false;

            _tbpDocument.Controls.Add(webBrowser);
        }

        /// <summary>
        /// Builds a fresh grid object for each signature and adds each visible input, output or
        /// in/out variable to both the grid and the result. InOut is tested first, so a variable
        /// with that flag is never classed as a plain input or output. Variables with none of the
        /// three flags are skipped.
        /// </summary>
        private void SetOperandList(ISignature signature)
        {
            IVariable2[] variables = GetAllVariables(projectHandle, objectGuid, (ISignature2)signature, true);
            OperandPropertyGrid operandPropertyGrid = new OperandPropertyGrid(projectHandle, objectGuid);

            foreach (IVariable var in variables)
            {
                if (GMCommonUtil.IsHiddenVariable(var))
                {
                    continue;
                }

                if (var.GetFlag(VarFlag.InOut))
                {
                    OperandProperty property = new OperandProperty(var.OrgName, string.Empty, var.Type, var.Comment, VarFlag.InOut);
                    operandPropertyGrid.Add(property);
                    GetFunctionBlock.AddOperand(property);
                }
                else if (var.GetFlag(VarFlag.Input))
                {
                    OperandProperty property = new OperandProperty(var.OrgName, string.Empty, var.Type, var.Comment, VarFlag.Input);
                    operandPropertyGrid.Add(property);
                    GetFunctionBlock.AddOperand(property);
                }
                else if (var.GetFlag(VarFlag.Output))
                {
                    OperandProperty property = new OperandProperty(var.OrgName, string.Empty, var.Type, var.Comment, VarFlag.Output);
                    operandPropertyGrid.Add(property);
                    GetFunctionBlock.AddOperand(property);
                }
            }

            _pgOperand.Enabled = true;
            _pgOperand.SelectedObject = operandPropertyGrid;

            // Moves the initial selection up to its parent, which is the category row when the
            // first operand was selected.
            if (_pgOperand.SelectedGridItem != null && _pgOperand.SelectedGridItem.Parent != null)
            {
                _pgOperand.SelectedGridItem = _pgOperand.SelectedGridItem.Parent;
            }
        }

        /// <summary>
        /// The first line becomes the column names, and each later line is filtered by flag columns
        /// holding "0". For library projects the flag is column 4 when RTEX is present, otherwise
        /// column 5. For projects, CSGV3, CSGL3 and CSGT3 use column 6, CSGL1 uses column 5 and
        /// CSGL1R uses column 4. Other device types are not filtered.
        /// </summary>
        private void ReadCSV(DataTable dt, string fileName)
        {
            TextFieldParser parser = null;

            try
            {
                parser = new TextFieldParser(fileName)
                {
                    TextFieldType = FieldType.Delimited
                };
                parser.SetDelimiters(new string[] { "," });
                // Quotes are not treated specially, so a comma inside a field splits it into two
                // fields.
                parser.HasFieldsEnclosedInQuotes = false;
                string[] strArr;
                if (!parser.EndOfData)
                {
                    strArr = parser.ReadFields();

                    for (int j = strArr.Length, i = 0; i < j; i++)
                    {
                        dt.Columns.Add(new DataColumn(strArr[i]));
                    }
                }

                while (!parser.EndOfData)
                {
                    strArr = parser.ReadFields();

                    DataRow newRow = dt.NewRow();

                    // The primary project is looked up again for every data row; without one, the
                    // handle is -1.
                    int nProjectHandle = SystemInstances.Engine.Projects.PrimaryProject != null ?
                        SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;

                    IProject project = SystemInstances.Engine.Projects.GetProjectByHandle(nProjectHandle);

                    // The file name is lower-cased before the suffix test, so the extension
                    // matches in any case.
                    if (project != null && Path.GetFileName(project.Path).ToLower().EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
                    {
                        if (hasRTEXLibrary)
                        {
                            if (strArr[4] == "0")
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (strArr[5] == "0")
                            {
                                continue;
                            }
                        }

                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            newRow[i] = strArr[i];
                        }
                    }
                    else if (project != null && Path.GetFileName(project.Path).ToLower().EndsWith(GMProgrammerDefine.PROJECTEXTENSION))
                    {
                        switch (GMObjectsHelper.DeviceType)
                        {
                            case SpecifiedDeviceType.CSGV3:
                            case SpecifiedDeviceType.CSGL3:
                            case SpecifiedDeviceType.CSGT3:
                                if (strArr[6] == "0")
                                {
                                    continue;
                                }
                                break;
                            case SpecifiedDeviceType.CSGL1:
                                if (strArr[5] == "0")
                                {
                                    continue;
                                }
                                break;
                            case SpecifiedDeviceType.CSGL1R:
                                if (strArr[4] == "0")
                                {
                                    continue;
                                }
                                break;
                        }

                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            newRow[i] = strArr[i];
                        }
                    }
                    dt.Rows.Add(newRow);
                }
            }
            catch
            {
                // The parser is disposed and nulled here so the finally block does not dispose it
                // a second time. Any failure, such as a missing file or a row with too few fields,
                // surfaces as one generic exception, and the constructor does not catch it.
                if (parser != null)
                {
                    parser.Dispose();
                    parser = null;
                }
                throw new Exception("Failed to create DataTable.");
            }
            finally
            {
                if (parser != null)
                {
                    parser.Dispose();
                }
            }
        }

        private void InitializeFunctionBlockTable()
        {
            functionBlockListFromLibraryFromCSV = new DataTable("GMFunctionBlockListList");

            // With language "en", the file read is GMFunctionBlockList_en.csv in the entry
            // assembly folder.
            string libFilePath = Path.Combine(path, string.Format("GMFunctionBlockList_{0}.csv", language));

            ReadCSV(functionBlockListFromLibraryFromCSV, libFilePath);
        }

        /// <summary>
        /// Rebuilds the whole tree from the table on each search change. An empty search shows
        /// every row with nodes expanded, while a filtered search shows matches with nodes
        /// collapsed.
        /// </summary>
        private void ReFillFunctionBlockList()
        {
            _tgvFunctionBlock.TreeGridView.Nodes.Clear();

            DataRow[] rows = null;

            CtrNode newNodeType = CtrNode.Collapsed;

            if (_txtSearch.Text == string.Empty)
            {
                rows = functionBlockListFromLibraryFromCSV.Select();
                newNodeType = CtrNode.Expanded;
            }
            else
            {
                // Wildcard and bracket characters are wrapped in brackets and single quotes are
                // doubled, so they match literally in the LIKE filter. For example, "A*B" becomes
                // "A[*]B" and "O'K" becomes "O''K".
                string searchText = Regex.Replace(_txtSearch.Text, @"[\[\]\*%]", "[$0]").Replace("'", "''");
                rows = functionBlockListFromLibraryFromCSV.Select(string.Format("Name LIKE '%{0}%'", searchText));
                newNodeType = CtrNode.Collapsed;
            }

            TreeGridNode gridNode1 = null, gridNode2 = null;
            string preTrpe1 = string.Empty, preTrpe2 = string.Empty;

            // A new category or subcategory node starts only when the value differs from the
            // previous row. Grouping therefore relies on the CSV listing rows already grouped by
            // columns 0 and 1.
            foreach (DataRow dr in rows)
            {
                if (preTrpe1 != dr[0].ToString())
                {
                    preTrpe1 = dr[0].ToString();
                    gridNode1 = _tgvFunctionBlock.TreeGridView.Nodes.Add(new object[] { preTrpe1, null });
                    if (gridNode1 != null)
                    {
                        gridNode1.DefaultCellStyle.BackColor = Color.LightGoldenrodYellow;
                    }
                }

                if (preTrpe2 != dr[1].ToString())
                {
                    preTrpe2 = dr[1].ToString();

                    if (gridNode1 != null)
                    {
                        gridNode2 = gridNode1.Nodes.Add(new object[] { preTrpe2, null });

                        if (gridNode2 != null)
                        {
                            gridNode2.DefaultCellStyle.BackColor = Color.LightYellow;
                        }
                    }
                }

                if (gridNode2 != null)
                {
                    // Instruction rows carry the name and the description. Category rows carry a
                    // null description, which SetFunctionBlockDetails uses to tell them apart.
                    gridNode2.Nodes.Add(new object[] { dr[2].ToString(), dr[3].ToString() });
                }
            }

            //show all node between expanded and collapsed
            foreach (TreeGridNode node in _tgvFunctionBlock.TreeGridView.Nodes)
            {
                _tgvFunctionBlock.ControlNode(node, newNodeType);
            }
        }

        /// <summary>
        /// A selection of several rows first clears the details, but the current row is still
        /// loaded afterwards. SetFunctionBlockDetails clears again before filling.
        /// </summary>
        private void TgvFunctionBlock_SelectionChanged(object sender, EventArgs e)
        {
            if (_tgvFunctionBlock.TreeGridView.SelectedRows.Count != 1)
            {
                ClearFunctionBlockGuidance();
            }

            TreeGridNode node = _tgvFunctionBlock.TreeGridView.CurrentRow;

            if (node != null)
            {
                SetFunctionBlockDetails(node.RowIndex);
            }
        }

        /// <summary>
        /// Resets the result and all detail controls. Clearing the name text can fire
        /// TxtName_TextChanged, which may enable OK, so disabling OK last leaves it off.
        /// </summary>
        private void ClearFunctionBlockGuidance()
        {
            if (GetFunctionBlock == null)
            {
                GetFunctionBlock = new FunctionBlock();
            }

            GetFunctionBlock.Clear();

            _EPInstanceName.Clear();

            _txtName.Enabled = false;
            _txtName.Text = string.Empty;

            _chkENENO.Enabled = false;

            _txtOverview.Text = string.Empty;
            _tbpDocument.Controls.Clear();

            _pgOperand.SelectedObject = null;
            _pgOperand.Enabled = false;

            _btnOK.Enabled = false;
        }

        private void TxtSearch_TextChanged(object sender, EventArgs e)
        {
            ReFillFunctionBlockList();
        }

        /// <summary>
        /// Shows or hides the operand panel and swaps the arrow character in the button text. The
        /// minimum width grows or shrinks by 300 plus the splitter width, matching the adjustment
        /// Load makes for a stored open panel.
        /// </summary>
        private void BtnOperand_Click(object sender, EventArgs e)
        {
            _scMain.SuspendLayout();
            _pnlMain.SuspendLayout();

            if (_scMain.Panel2Collapsed == true)
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    if (GMOptionsHelper.FBDialogOperand == false)
                    {
                        // When the stored state had the panel open, the stored width ratio is
                        // reused. For example, a stored first panel of 600 in a 900 window, at a
                        // maximized width of 1800, gives 1200. Otherwise 70 percent is used, so
                        // 1800 gives 1260. Convert.ToInt16 limits this to 32767.
                        panel1Size = Convert.ToInt16(Width * (Convert.ToDouble(GMOptionsHelper.FBDialogPanel1Size.Width) / Convert.ToDouble(GMOptionsHelper.FBDialogSize.Width)));
                    }
                    else
                    {
                        panel1Size = Convert.ToInt16(Width * 0.7);
                    }

                    _scMain.Panel2Collapsed = !_scMain.Panel2Collapsed;
                    _scMain.SplitterDistance = panel1Size;
                    MinimumSize = new System.Drawing.Size(MinimumSize.Width + 300 + _scMain.SplitterWidth, MinimumSize.Height);
                    _btnOperand.Text = _btnOperand.Text.Replace('>', '<');
                }
                else
                {
                    // In the normal state, the window widens by the remembered operand width plus
                    // the splitter, keeping the first panel at its current width.
                    panel1Size = _scMain.Panel1.Width;
                    Size = new System.Drawing.Size(panel1Size + panel2Size + _scMain.SplitterWidth + 16, Size.Height);
                    _scMain.Panel2Collapsed = !_scMain.Panel2Collapsed;
                    _scMain.SplitterDistance = panel1Size;
                    MinimumSize = new System.Drawing.Size(MinimumSize.Width + 300 + _scMain.SplitterWidth, MinimumSize.Height);
                    _btnOperand.Text = _btnOperand.Text.Replace('>', '<');
                }
            }
            else
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    panel1Size = Width;
                    _scMain.Panel2Collapsed = !_scMain.Panel2Collapsed;
                    MinimumSize = new System.Drawing.Size(MinimumSize.Width - 300 - _scMain.SplitterWidth, MinimumSize.Height);
                    _btnOperand.Text = _btnOperand.Text.Replace('<', '>');
                }
                else
                {
                    // Before collapsing, the operand panel's width is remembered and stored, so
                    // the next expand and the next Load reuse it. The window then shrinks to the
                    // first panel's width.
                    panel1Size = _scMain.Panel1.Width;
                    panel2Size = _scMain.Panel2.Width;
                    GMOptionsHelper.FBDialogPanel2Size = _scMain.Panel2.Size;
                    _scMain.Panel2MinSize = 0;
                    _scMain.Panel2Collapsed = !_scMain.Panel2Collapsed;
                    MinimumSize = new System.Drawing.Size(MinimumSize.Width - 300 - _scMain.SplitterWidth, MinimumSize.Height);
                    Size = new System.Drawing.Size(panel1Size + 16, Size.Height);
                    _btnOperand.Text = _btnOperand.Text.Replace('<', '>');
                }
            }
            _pnlMain.ResumeLayout();
            _scMain.ResumeLayout();
        }

        private void ChkENENO_CheckedChanged(object sender, EventArgs e)
        {
            // Only copies the checkbox state into the result, which must already exist; the
            // constructor creates it through ClearFunctionBlockGuidance.
            GetFunctionBlock.EnEno = _chkENENO.Checked;
        }

        private void TxtName_TextChanged(object sender, EventArgs e)
        {
            // An empty name is an error only once an instruction is chosen. It shows the error
            // icon and disables OK, and any other text clears the icon and enables OK.
            if (string.IsNullOrEmpty(_txtName.Text) && !string.IsNullOrEmpty(GetFunctionBlock.FunctionBlockName))
            {
                _EPInstanceName.SetError(_txtName, GMCommon.Properties.Resources.MSG_EMPTY_NAME);
                _EPInstanceName.SetIconAlignment(_txtName, ErrorIconAlignment.MiddleRight);
                _btnOK.Enabled = false;
            }
            else
            {
                _EPInstanceName.Clear();
                _btnOK.Enabled = true;
            }

            GetFunctionBlock.InstanceName = _txtName.Text;
        }

        /// <summary>
        /// Tries to parse the committed text as the operand's type. A parse failure, such as
        /// "70000" for Int, which overflows Int16, lands in the catch and offers AutoDeclare. Bool
        /// text is lower-cased first, so "TRUE" parses.
        /// </summary>
        private void PgOperand_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            OperandPropertyDescriptor targetOPD = e.ChangedItem.PropertyDescriptor as OperandPropertyDescriptor;
            string outputDeclare = null;
            resultDialog = 0;
            if (targetOPD == null)
            {
                return;
            }

            // A commit that did not come with Enter came from focus moving away, and
            // SelectedGridItemChanged uses that to skip a category row.
            if (!isEnterPressed)
            {
                isCommittedFromFocusLost = true;
            }

            object valueObject = null;

            try
            {
                string targetString = e.ChangedItem.Value.ToString();
                switch (targetOPD.OriginType.Class)
                {
                    case TypeClass.Bit:
                    case TypeClass.Bool:
                        valueObject = Convert.ToBoolean(targetString.ToLower());
                        break;
                    case TypeClass.Int:
                        valueObject = Int16.Parse(targetString);
                        break;
                    case TypeClass.DInt:
                    case TypeClass.DWord:
                    case TypeClass.Time:
                        valueObject = Int32.Parse(targetString);
                        break;
                    case TypeClass.LInt:
                    case TypeClass.Duration:
                        valueObject = Int64.Parse(targetString);
                        break;
                    case TypeClass.UInt:
                        valueObject = UInt16.Parse(targetString);
                        break;
                    case TypeClass.UDInt:
                    case TypeClass.Date:
                        valueObject = UInt32.Parse(targetString);
                        break;
                    case TypeClass.ULInt:
                        valueObject = UInt64.Parse(targetString);
                        break;
                    case TypeClass.Simple:
                        // A simple-type value is treated as a variable name. When no object of
                        // that name exists, AutoDeclare is offered. With Yes, the grid value is
                        // replaced by the returned declaration text, and with OK or Yes the cursor
                        // moves down.
                        Guid[] guids = SystemInstances.ObjectMgr.GetAllObjects(projectHandle, e.ChangedItem.Value.ToString());
                        if (guids.Length == 0)
                        {
                            resultDialog = GMCommonUtil.AutoDeclare(projectHandle, e.ChangedItem.Value.ToString(), targetOPD.OriginType.ToString(), implementation, out outputDeclare, isEnterPressed);

                            if ((resultDialog & (GMCommonUtil.ResultOperationGridItem.OK | GMCommonUtil.ResultOperationGridItem.Yes)) != 0)
                            {
                                if (resultDialog == GMCommonUtil.ResultOperationGridItem.Yes)
                                {
                                    _pgOperand.SelectedGridItem.PropertyDescriptor.SetValue(_pgOperand.SelectedGridItem, outputDeclare);
                                }
                                SendDownArrowKey();
                            }

                            // Cleared only after AutoDeclare has run, so that call still sees
                            // whether the commit came from Enter.
                            isEnterPressed = false;
                        }
                        break;
                    case TypeClass.Array:
                        break;
                    case TypeClass.FunctionBlock:
                        break;
                    case TypeClass.Program:
                        break;
                    case TypeClass.Struct:
                        break;
                }
            }
            catch
            {
                // Same handling as an undeclared name: text that does not parse as the operand
                // type is offered for declaration.
                resultDialog = GMCommonUtil.AutoDeclare(projectHandle, e.ChangedItem.Value.ToString(), targetOPD.OriginType.ToString(), implementation, out outputDeclare, isEnterPressed);

                if ((resultDialog & (GMCommonUtil.ResultOperationGridItem.OK | GMCommonUtil.ResultOperationGridItem.Yes)) != 0)
                {
                    if (resultDialog == GMCommonUtil.ResultOperationGridItem.Yes)
                    {
                        _pgOperand.SelectedGridItem.PropertyDescriptor.SetValue(_pgOperand.SelectedGridItem, outputDeclare);
                    }
                    SendDownArrowKey();
                }

                isEnterPressed = false;
            }
        }

        /// <summary>
        /// After Enter or a focus-loss commit, landing on a category row sends one more Down so the
        /// cursor reaches the next operand. Reaching a property row clears both flags, which ends
        /// the skipping.
        /// </summary>
        private void SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            if (_pgOperand.SelectedGridItem.GridItemType == GridItemType.Category)
            {
                if (isEnterRelatedPressed)
                {
                    SendDownArrowKey();
                }
                else if (isCommittedFromFocusLost)
                {
                    SendDownArrowKey();
                }
            }
            else
            {
                isEnterRelatedPressed = false;
                isCommittedFromFocusLost = false;
            }
        }

        private void PropertyGrid_Leave(object sender, EventArgs e) => isLostFocus = true;

        private void PropertyGrid_Enter(object sender, EventArgs e) => isLostFocus = false;

        /// <summary>
        /// SendKeys delivers the key to the active window rather than to a particular control.
        /// </summary>
        private void SendDownArrowKey() => SendKeys.Send("{DOWN}");

        /// <summary>
        /// Splitters are set to 1 pixel before any stored distance is applied. The stored location
        /// is used only when it and the stored size intersect a visible screen; otherwise the
        /// dialog is centered.
        /// </summary>
        private void FunctionBlockGuidance_Load(object sender, EventArgs e)
        {
            splitContainer1.SplitterWidth = 1;
            _scMain.SplitterWidth = 1;

            MaximizeBox = true;
            MinimizeBox = true;

            if (GMOptionsHelper.HasLocation() && GMOptionsHelper.HasDialogSize()
                && GMCommonUtil.IntersectsAnyVisibleScreen(GMOptionsHelper.FBDialogLocation, GMOptionsHelper.FBDialogSize))
            {
                StartPosition = FormStartPosition.Manual;
                Location = new System.Drawing.Point(GMOptionsHelper.FBDialogLocation.X, GMOptionsHelper.FBDialogLocation.Y);
            }
            else
            {
                StartPosition = FormStartPosition.CenterScreen;
            }

            if (GMOptionsHelper.HasDialogSize())
            {
                // Size and splitters are restored only when the operand state and first-panel size
                // were stored too. An operand panel stored as open widens the minimum size, just
                // as opening it in BtnOperand_Click does.
                if (GMOptionsHelper.HasOperand() && GMOptionsHelper.HasPanel1Size())
                {
                    if (GMOptionsHelper.FBDialogOperand == false)
                    {
                        MinimumSize = new System.Drawing.Size(MinimumSize.Width + 300 + _scMain.SplitterWidth, MinimumSize.Height);
                        _btnOperand.Text = _btnOperand.Text.Replace('>', '<');
                    }
                    panel2Size = GMOptionsHelper.FBDialogPanel2Size.Width;
                    panel1Size = GMOptionsHelper.FBDialogPanel1Size.Width;
                    functionBlockHeight = GMOptionsHelper.FBDialogFunctionBlockHeight;
                    Size = GMOptionsHelper.FBDialogSize;
                    _scMain.Panel2Collapsed = GMOptionsHelper.FBDialogOperand;
                    _scMain.SplitterDistance = panel1Size;
                    splitContainer1.SplitterDistance = functionBlockHeight;
                }
            }
        }
        #endregion
    }
}
