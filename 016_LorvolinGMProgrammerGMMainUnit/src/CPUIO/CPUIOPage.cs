/*
 * Shows and edits the sub-elements of the connector's host parameter 2200001001 through a
 * PropertyGrid, and builds print lines from the same data. On load or reload, GetHostParamSet
 * parses each recognised sub-element value into an enum member and writes it into the
 * CPUIOParameter object bound to the grid. It also records the element's position in
 * dicDataInformation. When the user edits a grid row, PropertyGridPropertyValueChanged uses that
 * recorded position to write the new numeric value back into the matching sub-element. flgReload
 * is raised during Reload so that edits are not written back while the grid object is being
 * refilled. SetEditor must be called before the control's Load event or any reload, print or edit
 * path runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMMainUnit.CPUIO
{
    /// <summary>
    /// CPUIO Page
    /// </summary>
    internal class CPUIOPage : UserControl, IEditorPage, IPrintableEx
    {
        #region Public Members

        /// <summary>
        /// Initialize the component for the control
        /// </summary>
        internal CPUIOPage()
        {
            // This builds the child controls and hooks the Load and PropertyValueChanged handlers.
            // The editor is still unset at this point, so SetEditor must follow before the control
            // is shown.
            InitializeComponent();
        }
        #region IEditorPage

        /// <summary>PageName</summary>
        public string PageName
        {
            get
            {
                // The page title comes from the shared GMCommon resources, not from this page's
                // own resources.
                return Resources.TCIO_TITLE_PAGE_NAME;
            }
        }

        /// <summary>Icon</summary>
        public Icon Icon { get { return null; } }

        /// <summary>Control</summary>
        public Control Control { get { return this; } }
        #endregion

        #region IPrintableEx

        /// <summary>
        /// Create Print Painter for current IEC Object.
        /// </summary>
        /// <param name="nPosition">The print position.</param>
        /// <param name="nLength">The print length.</param>
        /// <returns>The instance of the Console print painter.</returns>
        public IPrintPainterEx CreatePrintPainter(long nPosition, int nLength)
        {
            // The painter receives the page itself. nPosition and nLength are not used here.
            return new CPUIOPrintPainter(this);
        }
        #endregion

        /// <summary>
        /// The method makes three passes over the same sub-elements, one for the input time
        /// constant, one for the Ch0 inputs and one for the Ch0 outputs. Each pass starts with a
        /// heading line and adds only the identifiers its switch knows, so the printout is grouped
        /// by category whatever order SubElements has. The result is an empty list if a reload is
        /// running, no connector is found or the parameter is absent.
        /// </summary>
        internal ArrayList GetPrintParamSet()
        {
            ArrayList printParamSet = new ArrayList();
            // The connector is fetched with false, as in Reload and the Load handler, while the
            // value-changed handler passes true.
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);
            
            // The do/while(false) block lets each guard break straight to the single return,
            // leaving printParamSet empty.
            do
            {
                // Reload holds flgReload true until its finally block runs, so a print request
                // made during a reload gets no lines rather than half-refreshed values.
                if(this.flgReload)
                {
                    break;
                }

                if(this.editor == null)
                {
                    break;
                }

                if(connector == null)
                {
                    break;
                }

                #region Create Print information.

                // Contains is checked before GetParameter, so a connector without this parameter
                // simply produces an empty list.
                if(connector.HostParameterSet.Contains(2200001001L))
                {
                    IParameter parameter = connector.HostParameterSet.GetParameter(2200001001L);

                    if(parameter != null)
                    {
                        // A single-argument GMPrintLine is used as a category heading, and the
                        // value lines below it use two arguments.
                        printParamSet.Add(new GMPrintLine(Resources.TCIO_LBL_CAT_INPUT_TIME_CONSTANT));

                        // Get information
                        foreach(IDataElement subItem in parameter.SubElements)
                        {
                            string content = String.Empty;
                            object valueObj = null;

                            PropertyInfo pi = typeof(CPUIOParameter).GetProperty(subItem.Identifier);

                            switch(subItem.Identifier)
                            {
                                case "ExUnitCfg_t_InCnst":
                                    content = Resources.TCIO_DISPLAY_NAME_INPUT_TIME_CONSTANT + ":";
                                    // Enum.Parse accepts a member name or a numeric string. A
                                    // value that is neither throws ArgumentException, which leaves
                                    // GetPrintParamSet with no list returned.
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.InputTimeConstantType), subItem.Value);
                                    break;
                                default:
                                    break;
                            }

                            // Every sub-element not handled by this pass's switch keeps valueObj
                            // null and is skipped, which keeps the categories separate.
                            if(valueObj == null || String.IsNullOrEmpty(content))
                            {
                                continue;
                            }

                            // The label is indented by four spaces, giving "    <label>:". The
                            // printed value is the resource string whose key is the enum member
                            // name; ResourceManager.GetString returns null when no such key
                            // exists. A numeric string that matches no member parses to an unnamed
                            // value whose ToString is the digits, so the lookup key is then those
                            // digits.
                            printParamSet.Add(new GMPrintLine(String.Concat(Enumerable.Repeat(" ", 4)) + content, Resources.ResourceManager.GetString(valueObj.ToString())));
                        }

                        // The second pass reprints only the four Ch0 input selections (In00 to
                        // In03), under their own heading.
                        printParamSet.Add(new GMPrintLine(Resources.TCIO_LBL_CAT_CH0_IN));

                        // Get information
                        foreach(IDataElement subItem in parameter.SubElements)
                        {
                            string content = String.Empty;
                            object valueObj = null;

                            PropertyInfo pi = typeof(CPUIOParameter).GetProperty(subItem.Identifier);

                            switch(subItem.Identifier)
                            {
                                case "ExUnitCfg_t_Select_Ch0_In00":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0In00 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0In00Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_In01":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0In01 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0In01Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_In02":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0In02 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0In02Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_In03":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0In03 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0In03Type), subItem.Value);
                                    break;
                                default:
                                    break;
                            }

                            if(valueObj == null || String.IsNullOrEmpty(content))
                            {
                                continue;
                            }

                            printParamSet.Add(new GMPrintLine(String.Concat(Enumerable.Repeat(" ", 4)) + content, Resources.ResourceManager.GetString(valueObj.ToString())));
                        }


                        // The third pass covers the eight Ch0 output selections (Out00 to Out07).
                        printParamSet.Add(new GMPrintLine(Resources.TCIO_LBL_CAT_CH0_OUT));

                        // Get information
                        foreach(IDataElement subItem in parameter.SubElements)
                        {
                            string content = String.Empty;
                            object valueObj = null;

                            PropertyInfo pi = typeof(CPUIOParameter).GetProperty(subItem.Identifier);
                            switch(subItem.Identifier)
                            {
                                case "ExUnitCfg_t_Select_Ch0_Out00":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0Out00 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out00Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_Out01":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0Out01 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out01Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_Out02":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0Out02 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out02Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_Out03":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0Out03 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out03Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_Out04":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0Out04 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out04Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_Out05":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0Out05 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out05Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_Out06":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0Out06 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out06Type), subItem.Value);
                                    break;
                                case "ExUnitCfg_t_Select_Ch0_Out07":
                                    content = Resources.TCIO_DISPLAY_NAME_Ch0Out07 + ":";
                                    valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out07Type), subItem.Value);
                                    break;
                                default:
                                    break;
                            }
              
                            if(valueObj == null || String.IsNullOrEmpty(content))
                            {
                                continue;
                            }

                            printParamSet.Add(new GMPrintLine(String.Concat(Enumerable.Repeat(" ", 4)) + content, Resources.ResourceManager.GetString(valueObj.ToString())));
                        }
                    }
                }
                #endregion
                // This leaves the do block after all three passes so the collected lines are
                // returned.
                break;
            }
            while(false);

            return printParamSet;
        }

        /// <summary>
        /// Set ConnectorEditor when Loading
        /// </summary>
        /// <param name="connectorEditor">ConnectorEditor [IN]</param>
        internal void SetEditor(IConnectorEditor connectorEditor)
        {
            // ConnectorEditor.Reload calls this immediately after constructing the page. The Load
            // handler and GetPrintParamSet dereference editor, so the call has to happen first.
            this.editor = connectorEditor;
        }

        /// <summary>
        /// Reload process
        /// </summary>
        internal void Reload()
        {
            try
            {
                // The flag is set before any work, so PropertyValueChanged events raised while
                // properties is refilled are ignored. The finally block clears it even when
                // Enum.Parse or reflection throws.
                this.flgReload = true;
                if(this.editor == null)
                {
                    return;
                }
                IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);

                // This replaces dicDataInformation and overwrites the values on the same
                // properties object the grid is already showing. If the connector is null, the
                // dictionary ends up empty and later edits are not written back.
                this.GetHostParamSet(connector, 2200001001L);
            }
            finally
            {
                this.flgReload = false;
            }
        }

        /// <summary>
        /// Save process
        /// </summary>
        /// <param name="bCommit">Indicates whether the user validates their changes.</param>
        internal void Save(bool bCommit)
        {
        }
        #endregion Members

        /// <summary>
        /// Page Load Event
        /// </summary>
        /// <param name="sender">CPU I/O setting Page</param>
        /// <param name="e">Argument</param>
        private void CPUIOPageLoad(object sender, EventArgs e)
        {
            // The mapping-notice text is fully qualified from the GMCommon resources, the same set
            // used for the page title.
            this.LabelMessage.Text = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.MSG_ERROR_MAPPING_NOTICE;

            // The grid is bound to properties before it is filled. The fill step sets values on
            // that same instance, so no rebinding is needed.
            this.PropertyGrid.SelectedObject = this.properties;
            // editor is used without a null test here, relying on SetEditor having been called
            // before the control loads.
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, false);

            GetHostParamSet(connector, 2200001001L);
        }

        /// <summary>
        /// Process to get host parameter
        /// </summary>
        /// <param name="connector">Connector</param>
        /// <param name="parameterId">ParameterId</param>
        private void GetHostParamSet(IConnector connector, long parameterId)
        {
            // A fresh dictionary on every call drops positions from a previous load, including
            // when the connector turns out to be null.
            this.dicDataInformation = new Dictionary<string, string>();
            if(connector == null)
            {
                return;
            }

            #region Get Host parameter
            // The same fixed parameter ID is used by the print, reload and edit paths, so all
            // three look at one parameter.
            if(connector.HostParameterSet.Contains(parameterId))
            {
                IParameter parameter = connector.HostParameterSet.GetParameter(parameterId);

                if(parameter != null)
                {
                    // cnt counts every element, and the change handler uses the stored count as a
                    // SubElements position.
                    int cnt = 0;

                    foreach(IDataElement subItem in parameter.SubElements)
                    {
                        object valueObj = null;

                        // Each identifier handled in the switch must match a CPUIOParameter
                        // property name exactly. Otherwise pi is null when SetValue runs below,
                        // while unhandled identifiers never reach it.
                        System.Reflection.PropertyInfo pi = typeof(CPUIOParameter).GetProperty(subItem.Identifier);
                        switch(subItem.Identifier)
                        {
                            case "ExUnitCfg_t_InCnst":
                                // This is the same name-or-number parse as the print path, so a
                                // value that fails here stops the load or reload with an
                                // exception.
                                valueObj = Enum.Parse(typeof(CPUIOParameter.InputTimeConstantType), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_In00":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0In00Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_In01":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0In01Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_In02":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0In02Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_In03":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0In03Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_Out00":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out00Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_Out01":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out01Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_Out02":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out02Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_Out03":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out03Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_Out04":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out04Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_Out05":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out05Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_Out06":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out06Type), subItem.Value);
                                break;
                            case "ExUnitCfg_t_Select_Ch0_Out07":
                                valueObj = Enum.Parse(typeof(CPUIOParameter.Ch0Out07Type), subItem.Value);
                                break;
                            default:
                                break;
                        }

                        // Skipped elements still advance cnt, so positions stay real SubElements
                        // indices. For example, with elements [InCnst, Unknown, Ch0_In00],
                        // Ch0_In00 is stored as "2". Two sub-elements with the same handled
                        // identifier would make the dictionary Add throw ArgumentException.
                        if(valueObj == null)
                        {
                            cnt++;
                            continue;
                        }

                        // Set information
                        pi.SetValue(this.properties, valueObj);

                        // Set dictionary
                        this.dicDataInformation.Add(subItem.Identifier, cnt.ToString());
                        // The position is stored as a string and parsed back with int.Parse in the
                        // value-changed handler.
                        cnt++;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Expand Button
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">Argument</param>
        private void ButtonExpandClick(object sender, EventArgs e)
        {
            // Expanding and collapsing act only on the grid's display and do not touch the
            // connector data.
            this.PropertyGrid.ExpandAllGridItems();
        }

        /// <summary>
        /// Collapse Button
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">Argument</param>
        private void ButtonCollapseClick(object sender, EventArgs e)
        {
            this.PropertyGrid.CollapseAllGridItems();
        }

        /// <summary>
        /// ValueChanged Event
        /// </summary>
        /// <param name="sender">PropertyGrid</param>
        /// <param name="e">Argument</param>
        private void PropertyGridPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // Changes raised while Reload refills the grid are not real user edits, so they are
            // not written back.
            if(this.flgReload)
            {
                return;
            }

            // Unlike the Load handler, this path tolerates a missing editor and just ignores the
            // change.
            if(this.editor == null)
            {
                return;
            }

            // The connector is fetched with true here, unlike the read-only paths that pass false.
            IConnector connector = this.editor.ConnectorEditorFrame.GetConnector(this.editor.ConnectorId, true);
            if(connector != null)
            {
                if(connector.HostParameterSet.Contains(2200001001L))
                {
                    IParameter parameter = connector.HostParameterSet.GetParameter(2200001001L);

                    // The grid row's descriptor name is the CPUIOParameter property name, which
                    // equals the sub-element identifier used as the dictionary key.
                    string nameItem = e.ChangedItem.PropertyDescriptor.Name;

                    // Properties not recorded during the last load have no known position, so
                    // their changes are not written back.
                    if(this.dicDataInformation.ContainsKey(nameItem))
                    {
                        // Update hostParameter value
                        IDataElement dataElement = parameter.SubElements[int.Parse(this.dicDataInformation[nameItem])];
                        // Unboxing to int requires the enum's underlying type to be int. The
                        // member's number is stored as text; a member with value 1 becomes "1",
                        // which Enum.Parse reads back on the next load.
                        dataElement.Value = ((int)e.ChangedItem.Value).ToString();
                    }
                }
            }
            else
            {
                // With no connector available, the page re-reads through Reload. If GetConnector
                // still returns null, this clears dicDataInformation and further edits are dropped
                // until a reload finds the connector.
                this.Reload();
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">Is disposing</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this branch only runs if a
            // component container is added later. The child controls are released through
            // base.Dispose.
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the component for the control
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPUIOPage));
            this.LabelParameterSettings = new System.Windows.Forms.Label();
            this.ButtonExpand = new System.Windows.Forms.Button();
            this.ButtonCollapse = new System.Windows.Forms.Button();
            this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.LabelMessage = new System.Windows.Forms.Label();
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
            // PropertyGrid
            // 
            resources.ApplyResources(this.PropertyGrid, "PropertyGrid");
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.PropertyGrid.ToolbarVisible = false;
            this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGridPropertyValueChanged);
            // 
            // LabelMessage
            // 
            resources.ApplyResources(this.LabelMessage, "LabelMessage");
            this.LabelMessage.Name = "LabelMessage";
            // 
            // CPUIOPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelMessage);
            this.Controls.Add(this.PropertyGrid);
            this.Controls.Add(this.ButtonCollapse);
            this.Controls.Add(this.ButtonExpand);
            this.Controls.Add(this.LabelParameterSettings);
            this.Name = "CPUIOPage";
            this.Load += new System.EventHandler(this.CPUIOPageLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>CPUIO Editor</summary>
        private IConnectorEditor editor;

        /// <summary>Set propertyFlag for Reloading</summary>
        private bool flgReload;

        /// <summary>Container Controls</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>CPU I/O Parameter</summary>
        private CPUIOParameter properties = new CPUIOParameter();

        /// <summary>Data Information</summary>
        private Dictionary<string, string> dicDataInformation;

        /// <summary>Display Parameter labelling</summary>
        private Label LabelParameterSettings;

        /// <summary>Expand Button</summary>
        private Button ButtonExpand;

        /// <summary>PropertyGrid for CPU I/O Setting</summary>
        private PropertyGrid PropertyGrid;

        /// <summary>Collapse Button</summary>
        private Button ButtonCollapse;

        /// <summary>Message</summary>
        private Label LabelMessage;
    }
}
