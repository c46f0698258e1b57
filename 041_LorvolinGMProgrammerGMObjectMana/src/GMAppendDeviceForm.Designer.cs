namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using _3S.ElreVia.Controls;
    using _3S.ElreVia.Controls.Common;
    using _3S.ElreVia.Controls.Controls;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Device;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.DeviceObject;
    using _3S.ElreVia.Utilities;
    using Lorvolin.GMProgrammer.GMCommon;
    using Lorvolin.GMProgrammer.GMCommon.DeviceManagement;
    using Lorvolin.GMProgrammer.GMCommon.Properties;
    using Lorvolin.GMProgrammer.GMObjectManagement.DeviceManagement.ExDeviceCacheClass;
    /// <summary>
    /// choose device
    /// </summary>
    public class GMAppendDeviceForm : Form
    {
        #region member

        /// <summary>
        /// catalogue of device
        /// </summary>
        private IDeviceCatalogue8 deviceCatalogue;

        /// <summary>
        /// catalogue function
        /// </summary>
        private IDeviceCatalogueFunction catalogueFunction;

        /// <summary>
        /// target of device management
        /// </summary>
        private IMetaObject targetObject;

        /// <summary>
        /// function type
        /// </summary>
        private FunctionMode functionMode;

        /// <summary>
        /// slot number
        /// </summary>
        private int index;

        /// <summary>
        /// the device name that is after 'Drives[' and before ']'
        /// </summary>
        private string deviceName;

        /// <summary>
        /// the device type that maybe described by attribute, but different with device type
        /// </summary>
        private string deviceModel;

        /// <summary>
        /// repository source of device
        /// </summary>
        private IRepositorySource repositorySource;

        /// <summary>
        /// exists devices in the list
        /// </summary>
        private LDictionary<DeviceIdentification, int> exDevices = new LDictionary<DeviceIdentification, int>();

        /// <summary>
        /// Devices installted by using this dialog
        /// </summary>
        private LList<IDeviceIdentification> installtedDeviceIds = new LList<IDeviceIdentification>();
        #endregion

        #region Parameter in small axis
        /// <summary>
        /// list of working names
        /// </summary>
        public List<string> WorkingNames { get; set; } = null;

        /// <summary>
        /// decide device description
        /// </summary>
        public IDeviceDescription DecideDeviceDescription { get; private set; } = null;

        /// <summary>
        /// decide device name
        /// </summary>
        public string DecideDeviceName { get; private set; } = null;

        /// <summary>
        /// list of name for using rtex device
        /// </summary>
        public List<string> ListNameForComparingRTEXDevice { get; set; } = null;

        /// <summary>
        /// name of node selecting
        /// </summary>
        public Hashtable StoreNodeState { get; set; } = GMObjectsHelper.StoredNodeState;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="GMAppendDeviceForm"/> class.
        /// </summary>
        /// <param name="target"> target object of added device </param>
        /// <param name="mode"> mode of dialog </param>
        /// <param name="index">slot number</param>
        /// <param name="devicename">the device name that is after 'Drives[' and before ']'</param>
        /// <param name="childDeviceModel">the device type that maybe described by attribute, but different with device type</param>
        internal GMAppendDeviceForm(IMetaObject target, FunctionMode mode, int index = 0, string devicename = null, string childDeviceModel = null)
        {
            this.InitializeComponent();

            switch (mode)
            {
                case FunctionMode.Select:
                    this.catalogueFunction = new SelectAxisDeviceCatalogueFunction(target);
                    ((SelectAxisDeviceCatalogueFunction)this.catalogueFunction).FunctionName = this.IsEtherCATProject ? Resources.APPEND_DEVICE_FUNCTION_NAME_ADD : Resources.APPEND_DEVICE_FUNCTION_NAME_SELECT;
                    this.targetDeviceLabel.Text = target.Name;
                    break;
                case FunctionMode.Insert:
                    this.catalogueFunction = new SelectUnitDeviceCatalogueFunction(target.Object as ISlotDeviceObject);
                    this.targetDeviceLabel.Text = Resources.NAVIGATOR_TEXT_UNIT_CONFIGURATION;
                    break;
                case FunctionMode.Plug:
                    this.catalogueFunction = new SelectUnitDeviceCatalogueFunction(target.Object as ISlotDeviceObject);
                    IMetaObject parent = GMObjectsHelper.GetParent(target);
                    if (parent != null)
                    {
                        this.targetDeviceLabel.Text = parent.Name;
                    }
                    break;
                default:
                    this.catalogueFunction = new AppendDeviceCatalogueFunction(target);
                    this.targetDeviceLabel.Text = target.Name;
                    break;
            }

            this.targetObject = target;
            this.functionMode = mode;

            this.index = index;
            this.deviceModel = childDeviceModel;
            this.deviceName = devicename;

            this.Text = this.catalogueFunction.FunctionName;
            this.addDeviceButton.Text = this.catalogueFunction.FunctionName;

            this.repositorySource = GMCommonUtil.GetRepositorySource();

            if (GMObjectsHelper.CheckDeviceIdentification(target, 100, "0000 100B".ToUpper()) ||
                GMObjectsHelper.CheckDeviceIdentification(target, 100, "16A9 100B".ToUpper()) ||
                GMObjectsHelper.CheckDeviceIdentification(target, 64, "0000 1002") ||
                GMObjectsHelper.CheckDeviceIdentification(target, 64, "0000 0001"))
            {
                this.deviceInstallButton.Visible = this.unInstallButton.Visible = true;

                // load cache of exDevices
                this.LoadDeviceCache();
            }

            this.UpdateButtonEnabled();
        }

        /// <summary>
        /// Gets or sets name of device
        /// </summary>
        public string NameDevice { get; private set; }

        /// <summary>
        /// Gets or sets name of device axis level
        /// </summary>
        public string NameDevice_SubLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating device type
        /// </summary>
        public bool? IsRTEXDevice { get; set; }

        /// <summary>
        /// Gets a value indicating whether it is icom
        /// </summary>
        public bool IsEtherCATProject
        {
            get
            {
                return GMObjectsHelper.DeviceType == SpecifiedDeviceType.EtherCAT ||
                       GMObjectsHelper.DeviceType == SpecifiedDeviceType.iCOM ||
                       GMObjectsHelper.DeviceType == SpecifiedDeviceType.PanaMotionPro ||
                       GMObjectsHelper.DeviceType == SpecifiedDeviceType.PenSo;
            }
        }

        /// <summary>
        /// Gets or sets the default device name
        /// </summary>
        public string NameDefaultDevice { get; set; }

        /// <summary>
        /// Gets or sets devices in the list
        /// </summary>
        internal LDictionary<DeviceIdentification, int> ExDevices
        {
            get { return this.exDevices; }
            set { this.exDevices = value; }
        }

        public bool LoadDeviceCache()
        {
            if (this.repositorySource != null && !string.IsNullOrEmpty(this.repositorySource.LocationUrl))
            {
                LDictionary<DeviceIdentification, int> results = this.GetAllDevicesFromCache(this.repositorySource);
                if (results != null && results.Count > 0)
                {
                    this.exDevices = new LDictionary<DeviceIdentification, int>();
                    this.exDevices.AddRange(results);
                    return true;
                }
            }

            return false;
        }

        public void SaveDeviceCache()
        {
            if (this.repositorySource != null && !string.IsNullOrEmpty(this.repositorySource.LocationUrl))
            {
                try
                {
                    Stream stream = LongPathFile.Open(this.GetDeviceCachePath(this.repositorySource), FileMode.Create, FileAccess.ReadWrite, FileShare.None, 1024, FileOptions.None);
                    if (stream != null)
                    {
                        try
                        {
                            XmlSerializer serial = new XmlSerializer(typeof(ExDeviceCacheDescription));
                            Encoding encoding = Encoding.UTF8;
                            XmlTextWriter writer = new XmlTextWriter(stream, encoding);
                            writer.Formatting = Formatting.Indented;

                            ExDeviceCacheDescription cache = new ExDeviceCacheDescription();
                            cache.DeviceIdentification = new ExDeviceCacheDescriptionDeviceIdentification[this.exDevices.Count];
                            int i = 0;
                            foreach (IDeviceIdentification id in this.exDevices.Keys)
                            {
                                ExDeviceCacheDescriptionDeviceIdentification newid = new ExDeviceCacheDescriptionDeviceIdentification();
                                newid.Id = id.Id;
                                newid.Type = id.Type;
                                newid.Version = id.Version;
                                cache.DeviceIdentification[i] = newid;
                                i++;
                            }

                            if (this.exDevices.Count > 0)
                            {
                                serial.Serialize(writer, cache);
                            }
                        }
                        catch
                        {
                        }

                        stream.Close();
                    }
                }
                catch
                {
                }
                finally
                {
                    SystemInstances.TargetSettingsMgr.Reload();
                }
            }
        }

        /// <summary>
        /// Installs a device.
        /// </summary>
        public void DeviceInstall()
        {
            if (this.repositorySource == null)
            {
                MessageBox.Show(Resources.System_Repository_Notfound);
                return;
            }

            string title = string.Empty;
            string filter = string.Empty;
            string defaultExt = "eds";
            Guid resControl = Guid.Empty;

            if (GMObjectsHelper.CheckDeviceIdentification(this.targetObject, 64, "0000 1002") ||
                GMObjectsHelper.CheckDeviceIdentification(this.targetObject, 64, "0000 0001"))
            {
                title = Resources.DIALOG_TITLE_ESI_IMPORT;
                filter = Resources.FILE_FILTER_ESI_IMPORT;
                defaultExt = "xml";
                resControl = GMProgrammerGuidDefine.GUIDESIDESCRIPTIONCONVERTERFACTORY;
            }
            else
            {
                title = Resources.DIALOG_TITLE_EDS_IMPORT;
                filter = Resources.FILE_FILTER_EDS_IMPORT;
                defaultExt = "eds";
                resControl = GMProgrammerGuidDefine.GUIDEDSDESCRIPTIONCONVERTERFACTORY;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = title;
            dialog.Filter = filter;
            dialog.DefaultExt = defaultExt;
            dialog.Multiselect = true;

            _3S.ElreVia.Controls.Common.FileDialogHelper.RestoreState(dialog, GMProgrammerGuidDefine.GUIDRESTORESTATEOPENFILE);
            if (dialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK)
            {
                Uri uri = new Uri(this.repositorySource.LocationUrl);
                foreach (string file in dialog.FileNames)
                {
                    Uri path2 = new Uri(file);
                    if (path2.AbsolutePath.StartsWith(uri.AbsolutePath))
                    {
                        MessageBox.Show(Resources.MSG_CAN_NOT_IMPORT_DEVICE_REPOSITORY_FILES);
                        return;
                    }
                }

                _3S.ElreVia.Controls.Common.FileDialogHelper.StoreState(dialog, GMProgrammerGuidDefine.GUIDRESTORESTATEOPENFILE);

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    IDeviceRepository7 repository = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IDeviceRepository7>();
                    repository.DescriptionInstalled += this.DeviceInstalled;
                    repository.DescriptionUpdated += this.DeviceUpdated;
                    GMInstallingMessageForm form = new GMInstallingMessageForm();
                    form.Show(this);

                    foreach (string file in dialog.FileNames)
                    {
                        IDeviceIdentification id = repository.ImportDevice(file, this.repositorySource, resControl, true);
                        if (id == null)
                        {
                            MessageBox.Show(string.Format(Resources.MSG_FAILED_IMPORT, file));
                        }
                    }

                    form.Close();
                    repository.DescriptionInstalled -= this.DeviceInstalled;
                    repository.DescriptionUpdated -= this.DeviceUpdated;
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }

                this.SaveDeviceCache();
                this.UpdateDeviceCatalogue();
                this.FocusTreeTableView();
            }
        }

        #region WFC form
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            if (!this.DesignMode)
            {
                this.deviceCatalogue = ComponentManager.Singleton.CreateInstance<IDeviceCatalogue8>(GMProgrammerGuidDefine.GUIDDEVICEREPOSITORYCONTROL);
                this.deviceCatalogue.Control.Dock = DockStyle.Fill;
                Control controls = this.deviceCatalogue as Control;
                if (controls != null)
                {
                    controls.Controls["_devicesView"].Left = 0;
                    controls.Controls["_devicesView"].Width = ((Control)this.deviceCatalogue).Width;

                    controls.Controls["_devicesView"].Height = controls.Controls["flowLayoutPanel1"].Top - controls.Controls["_devicesView"].Top;

                    // Add device in installed device dialog display search box
                    controls.Controls["_tbSearch"].Visible = true;
                    controls.Controls["_tbSearch"].Enabled = true;
                    controls.Controls["_tbSearch"].TextChanged += this.TbSearch_TextChanged;

                    controls.Controls["_vendorComboBox"].Visible = true;
                    controls.Controls["_vendorComboBox"].Enabled = true;
                    (controls.Controls["_vendorComboBox"] as ComboBox).SelectedIndexChanged += this.Vendor_SelectedIndexChanged;

                    // Add device in installed device dialog adjust display name
                    controls.Controls["_vendorLabel"].Visible = true;
                    controls.Controls["_vendorLabel"].Enabled = true;

                    controls.Controls["flowLayoutPanel1"].Visible = true;
                    controls.Controls["flowLayoutPanel1"].Enabled = true;
                    (controls.Controls["flowLayoutPanel1"].Controls[0] as CheckBox).CheckedChanged += this.GroupByCategory_CheckedChanged;

                    if (!this.targetObject.Name.Equals("LANPort2") &&
                        !this.targetObject.Name.Equals("EtherNet_IP_Adapter"))
                    {
                        controls.Controls["flowLayoutPanel1"].Controls[1].Enabled = false;
                    }

                    controls.Controls["flowLayoutPanel1"].Controls[2].Enabled = false;
                }

                this.deviceCatalogue.SelectionChanged += this.OnDeviceCatalogueSelectionChanged;
                this.deviceCatalogue.CatalogueTreeDoubleClick += this.OnDeviceCatalogueDoubleClick;

                this.deviceListPanel.Controls.Add(this.deviceCatalogue.Control);

                this.UpdateDeviceCatalogue();

                // if installed device, can uninstall device
                if (this.unInstallButton.Visible)
                {
                    TreeTableView tree = ((Control)this.deviceCatalogue).Controls["_devicesView"] as TreeTableView;
                    tree.MultiSelect = true;
                }
            }
        }

        protected override void OnClosed(System.EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                GMOptionsHelper.AppendDeviceDialogSize = this.Size;
                GMOptionsHelper.AppendDeviceDialogPanelSize = this.deviceListPanel.Size;
                GMOptionsHelper.AppendDeviceDialogLocation = this.Location;
            }

            base.OnClosed(e);
        }

        /// <summary>
        /// get device information object
        /// from device information manager
        /// </summary>
        /// <param name="description">device description object</param>
        /// <returns>device information object</returns>
        private IDeviceInfo GetDeviceInfo(IDeviceDescription description)
        {
            IDeviceObject deviceObj = null;
            IObjectFactory objectFactory = ComponentManager.Singleton.CreateInstance<IObjectFactory>(GMProgrammerGuidDefine.GUIDDEVICEOBJECTFACTORY);
            IDeviceIdentification identification = description?.DeviceIdentification;
            try
            {
                IModuleIdentification moduleIdentification = identification as IModuleIdentification;
                if (moduleIdentification != null)
                {
                    deviceObj = (IDeviceObject)objectFactory.Create(new string[] { moduleIdentification.Type.ToString(), moduleIdentification.Id, moduleIdentification.Version, moduleIdentification.ModuleId });
                }
                else
                {
                    deviceObj = (IDeviceObject)objectFactory.Create(new string[] { identification.Type.ToString(), identification.Id, identification.Version });
                }
            }
            catch (Exception e)
            {
                SystemInstances.MessageService.Error(e.Message, "Exception");
            }

            return deviceObj?.DeviceInfo ?? description?.DeviceInfo;
        }

        /// <summary>
        /// get device name with auto adding
        /// </summary>
        /// <param name="info">device information</param>
        /// <returns>device name</returns>
        private string GetDefaultName(IDeviceInfo info)
        {
            string baseName = string.Empty;
            IDeviceInfo2 devInfo = info as IDeviceInfo2;
            if (devInfo != null && devInfo.DefaultInstanceName != null)
            {
                baseName = GMObjectsHelper.BuildIdentifier(devInfo.DefaultInstanceName);
            }
            else
            {
                baseName = GMObjectsHelper.BuildIdentifier(info.Name);
            }

            int offset = 0;
            string workName = baseName;

            if (this.WorkingNames != null)
            {
                while (this.WorkingNames.Contains(workName))
                {
                    workName = baseName + (baseName.EndsWith("_") ? string.Empty : "_") + ++offset;
                }

                return workName;
            }
            else
            {
                while (!GMObjectsHelper.IsUniqueIdentifier(this.targetObject.ProjectHandle, workName))
                {
                    workName = baseName + (baseName.EndsWith("_") ? string.Empty : "_") + ++offset;
                }

                return workName;
            }
        }

        /// <summary>
        /// get slot device name
        /// </summary>
        /// <param name="deviceDescription">device description</param>
        /// <returns>slot device name</returns>
        private string GetSlotDeviceName(IDeviceDescription deviceDescription)
        {
            string slotName = string.Empty;
            Tuple<int, string> keyTuple = Tuple.Create(deviceDescription.DeviceIdentification.Type, deviceDescription.DeviceIdentification.Id.ToUpper());
            if (GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY.ContainsKey(keyTuple))
            {
                slotName = string.Format("Slot{0}_{1}", this.index, GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY[keyTuple]);
            }
            else
            {
                slotName = string.Format("Slot{0}_{1}", this.index, "Unknown");
            }

            return GMObjectsHelper.BuildIdentifier(slotName);
        }

        private void UpdateDeviceCatalogue()
        {
            if (this.deviceCatalogue != null && SystemInstances.Engine.Projects.PrimaryProject != null)
            {
                string[] categories;
                IDeviceIdentification context;
                IDeviceIdentification[] allowed;

                if (!this.catalogueFunction.GetFilter(out categories, out context, out allowed))
                {
                    categories = new string[0];
                }

                try
                {
                    this.deviceCatalogue.BeginUpdate();
                    this.deviceCatalogue.Filter = this.deviceCatalogue.CreateChildConnectorFilter(categories);
                    this.deviceCatalogue.Context = context;
                    this.deviceCatalogue.AddDeviceContext = this.catalogueFunction.AddDeviceContext;
                    this.deviceCatalogue.AllowOnly = allowed;
                }
                finally
                {
                    this.deviceCatalogue.EndUpdate();
                }

                TreeTableView control = ((Control)this.deviceCatalogue).Controls["_devicesView"] as TreeTableView;

                this.RemoveUnsupportedDevices();

                if (this.IsEtherCATProject && (this.targetObject.Name.Equals("EtherCAT_Master_SoftMotion") || this.targetObject.Name.Equals("EtherCAT_Master")))
                {
                    // Add subitems in branches of dialog
                    if (control.Nodes != null && control.Nodes.Count > 0)
                    {
                        // set state to Display treeview
                        this.SetTreeNodeState(control.Nodes[0], control);
                    }
                }

                // if not support rename: slave device/master device return false
                this.objectNameTextBox.Enabled = this.functionMode != FunctionMode.Insert && this.IsCANRename();
            }
        }

        /// <summary>
        /// remove unsupported devices
        /// </summary>
        private void RemoveUnsupportedDevices()
        {
            if (!GMCommonUtil.CheckDeviceVersion(new Version(1, 5, 1, 0)))
            {
                TreeTableView treeView = ((Control)this.deviceCatalogue).Controls["_devicesView"] as TreeTableView;
                if (treeView != null)
                {
                    List<string> serialComUnitDeviceIds = new List<string> { "16A9 0801", "16A9 0804", "16A9 0805" };
                    List<TreeTableViewNode> rootNodes = new List<TreeTableViewNode>();

                    foreach (TreeTableViewNode parentNode in treeView.Nodes.ToList())
                    {
                        if (parentNode.Nodes.Count > 0)
                        {
                            List<TreeTableViewNode> subNodes = new List<TreeTableViewNode>();
                            foreach (TreeTableViewNode subNode in parentNode.Nodes.ToList())
                            {
                                string subKey = this.GetNodeModelKey(treeView.GetModelNode(subNode));
                                if (subKey != null && serialComUnitDeviceIds.Contains(subKey.ToUpper()))
                                {
                                    subNodes.Add(subNode);
                                }
                            }

                            foreach (TreeTableViewNode subNode in subNodes)
                            {
                                parentNode.Nodes.Remove(subNode);
                            }

                            if (parentNode.Nodes.Count == 0)
                            {
                                rootNodes.Add(parentNode);
                            }
                        }
                        else
                        {
                            string key = this.GetNodeModelKey(treeView.GetModelNode(parentNode));
                            if (key != null && serialComUnitDeviceIds.Contains(key.ToUpper()))
                            {
                                rootNodes.Add(parentNode);
                            }
                        }
                    }

                    foreach (TreeTableViewNode rootNode in rootNodes)
                    {
                        treeView.Nodes.Remove(rootNode);
                    }
                }
            }
        }

        /// <summary>
        /// decide device
        /// </summary>
        private void DecideDevice()
        {
            IProgressCallback progress = null;
            IDeviceDescription deviceDescription = this.deviceCatalogue.SelectedDevice;
            if (deviceDescription != null)
            {
                if (this.functionMode == FunctionMode.Append)
                {
                    int type = this.deviceCatalogue.SelectedDevice.DeviceInfo.Categories[0];
                    Guid[] subObjectGuids = this.targetObject.SubObjectGuids;
                    foreach (Guid guid in subObjectGuids)
                    {
                        IMetaObject mObject = GMObjectsHelper.GetMetaObject(this.targetObject.ProjectHandle, guid);
                        if ((new[] { 88, 100, 120 }).Contains(type) && ((IDeviceObject)mObject.Object).DeviceIdentification.Type.Equals(type))
                        {
                            MessageBox.Show(Resources.MSG_CAN_NOT_APPEND, Resources.COMMON_PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                            return;
                        }
                    }

                    try
                    {
                        this.Enabled = false;
                        this.Cursor = Cursors.WaitCursor;
                        progress = SystemInstances.Engine.StartLengthyOperation();

                        Guid guidObj;

                        GMCommonUtil.AddNewDevice(this.targetObject.ProjectHandle, this.targetObject.ObjectGuid, deviceDescription.DeviceIdentification, this.objectNameTextBox.Text, out guidObj);

                        IDeviceDescription9 devicedes9 = deviceDescription as IDeviceDescription9;
                        if (devicedes9 != null && devicedes9.AutoInsertDependentDevices)
                        {
                            throw new Exception("Auto insert dependent devices is not supported.");
                        }
                    }
                    catch (Exception ex)
                    {
                        SystemInstances.MessageService.Error(ex.Message, "Exception");
                    }
                    finally
                    {
                        if (progress != null)
                        {
                            progress.Finish();
                        }

                        this.Enabled = true;
                        this.Cursor = Cursors.Default;
                    }
                }

                this.DecideDeviceDescription = this.deviceCatalogue.SelectedDevice;
                this.DecideDeviceName = this.objectNameTextBox.Text;

                #region Exec to add device in axis
                if (this.functionMode == FunctionMode.Select)
                {
                    if (this.IsEtherCATProject)
                    {
                        try
                        {
                            GMObjectsHelper.IsECATMasterDeviceAppend = true;
                            this.Enabled = false;
                            this.Cursor = Cursors.WaitCursor;
                            progress = SystemInstances.Engine.StartLengthyOperation();

                            // add for iCOMworking
                            Guid guid;
                            bool b1 = GMCommonUtil.AddNewDevice(this.targetObject.ProjectHandle, this.targetObject.ObjectGuid, deviceDescription.DeviceIdentification, this.DecideDeviceName, out guid);
                            if (b1)
                            {
                                this.WorkingNames.Add(this.DecideDeviceName);
                                this.UpdateTextBoxContent();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            if (progress != null)
                            {
                                progress.Finish();
                            }

                            this.Enabled = true;
                            this.Cursor = Cursors.Default;
                        }

                        return;
                    }

                    if (this.IsRTEXDevice == true)
                    {
                        // Reset NameDevice - If it has attribute named "child"
                        this.NameDevice_SubLevel = this.objectNameTextBox.Text;

                        // collect - axies
                        this.DecideDeviceName = string.Format(GMProgrammerDefine.NAMEDESCRIPTIONDEVICEONEAXIS, this.NameDevice, this.NameDevice_SubLevel);
                    }
                    else
                    {
                        // to Limitation: 16: need default name
                        IDeviceInfo info = this.GetDeviceInfo(deviceDescription);
                        IDeviceInfo2 info2 = info as IDeviceInfo2;
                        if (info2 != null && info2.DefaultInstanceName != null)
                        {
                            this.NameDefaultDevice = GMObjectsHelper.BuildIdentifier(info2.DefaultInstanceName);
                        }
                        else
                        {
                            this.NameDefaultDevice = GMObjectsHelper.BuildIdentifier(info.Name);
                        }
                    }
                }
                #endregion

                #region Plug device
                if (this.functionMode == FunctionMode.Plug)
                {
                    if (this.IsEtherCATProject)
                    {
                        IDeviceObject8 deviceObject = this.targetObject.Object as IDeviceObject8;
                        if (deviceObject != null)
                        {
                            try
                            {
                                this.Enabled = false;
                                this.Cursor = Cursors.WaitCursor;
                                progress = SystemInstances.Engine.StartLengthyOperation();

                                // add for ecat Working
                                deviceObject.PlugDevice(this.targetObject.ObjectGuid, deviceDescription.DeviceIdentification, this.DecideDeviceName);
                            }
                            catch (Exception)
                            {
                            }
                            finally
                            {
                                if (progress != null)
                                {
                                    progress.Finish();
                                }

                                this.Enabled = true;
                                this.Cursor = Cursors.Default;
                            }
                        }
                    }
                }
                #endregion

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// set button enabled
        /// </summary>
        private void UpdateButtonEnabled()
        {
            if (this.deviceCatalogue?.SelectedDeviceIds.Length > 1)
            {
                this.addDeviceButton.Enabled = false;
            }
            else
            {
                this.addDeviceButton.Enabled = this.deviceCatalogue?.SelectedDevice != null && string.IsNullOrWhiteSpace(this.errorMessage.GetError(this.objectNameTextBox));
            }

            this.unInstallButton.Enabled = false;
            if (this.exDevices != null && this.deviceCatalogue != null)
            {
                foreach (IDeviceIdentification identication in this.deviceCatalogue.SelectedDeviceIds)
                {
                    DeviceIdentification devIdentication = new DeviceIdentification(identication);
                    bool contained = this.exDevices.ContainsKey(devIdentication);
                    if (contained)
                    {
                        this.unInstallButton.Enabled = true;
                        break;
                    }
                }
            }
        }

        private bool IsCANRename()
        {
            if (this.deviceCatalogue?.SelectedDevice != null)
            {
                IDeviceDescription deviceDescription = this.deviceCatalogue.SelectedDevice;
                if (deviceDescription.DeviceIdentification.Type == 100 && deviceDescription.DeviceIdentification.Id.Equals("0000 100B") ||
                    deviceDescription.DeviceIdentification.Type == 100 && deviceDescription.DeviceIdentification.Id.Equals("16A9 100B") ||
                    deviceDescription.DeviceIdentification.Type == 120 && deviceDescription.DeviceIdentification.Id.Equals("0000 1016") ||
                    deviceDescription.DeviceIdentification.Type == 120 && deviceDescription.DeviceIdentification.Id.Equals("16A9 1016") ||
                    deviceDescription.DeviceIdentification.Type == 88 && deviceDescription.DeviceIdentification.Id.Equals("0000 0003"))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// write node state to hash table
        /// </summary>
        /// <param name="nodeModelKey">node key</param>
        /// <param name="isExpend">node state</param>
        private void AddNodeStateToHashTable(string nodeModelKey, bool? isExpend)
        {
            if (!this.StoreNodeState.ContainsKey(nodeModelKey))
            {
                this.StoreNodeState.Add(nodeModelKey, isExpend);
            }
        }

        /// <summary>
        /// clear store node state
        /// </summary>
        private void ClearStoreNodeState()
        {
            this.StoreNodeState.Clear();
        }

        /// <summary>
        /// get node state by node key
        /// </summary>
        /// <param name="nodeModelKey">node key</param>
        /// <returns>node key state</returns>
        private bool? FindNodeStateByNodeModel(string nodeModelKey)
        {
            if (this.StoreNodeState.ContainsKey(nodeModelKey))
            {
                return (bool?)this.StoreNodeState[nodeModelKey];
            }

            return false;
        }

        /// <summary>
        /// get node key
        /// </summary>
        /// <param name="nodeModel">node information</param>
        /// <returns>node key</returns>
        private string GetNodeModelKey(ITreeTableNode nodeModel)
        {
            Type objType = nodeModel.GetType();
            if (objType.Name.Equals("DefinedDeviceCategoryNode"))
            {
                PropertyInfo propertyInfo = objType.GetProperty("DeviceCategory");
                IDeviceCategory propertyValue = propertyInfo.GetValue(nodeModel) as IDeviceCategory;
                return propertyValue.Name;
            }
            else if (objType.Name.Equals("SubCategoryNode"))
            {
                PropertyInfo propertyInfo = objType.GetProperty("DeviceCategory");
                IDeviceCategory propertyValue = propertyInfo.GetValue(nodeModel) as IDeviceCategory;
                return propertyValue.Name + propertyValue.ParentDeviceCategory.ToString();
            }
            else if (objType.Name.Equals("DeviceDescriptionNode"))
            {
                PropertyInfo propertyInfo = objType.GetProperty("DeviceDescription");
                IDeviceDescription propertyValue = propertyInfo.GetValue(nodeModel) as IDeviceDescription;
                return propertyValue.DeviceIdentification.Id;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// write the all node state of treenode's child
        /// </summary>
        /// <param name="treeNode">tree node</param>
        /// <param name="treeView">tree view</param>
        private void ExecStoreNodeState(TreeTableViewNode treeNode, TreeTableView treeView)
        {
            if (treeNode.Nodes == null || treeNode.Nodes.Count == 0)
            {
                return;
            }

            string tempModelKey = null;

            foreach (TreeTableViewNode subNode in treeNode.Nodes)
            {
                ITreeTableNode modelNode = treeView.GetModelNode(subNode);
                tempModelKey = this.GetNodeModelKey(modelNode);
                if (subNode.Selected)
                {
                    this.AddNodeStateToHashTable(tempModelKey, null);
                    if (subNode.Expanded)
                    {
                        this.ExecStoreNodeState(subNode, treeView);
                    }
                }
                else if (subNode.Expanded)
                {
                    this.AddNodeStateToHashTable(tempModelKey, subNode.Expanded);
                    this.ExecStoreNodeState(subNode, treeView);
                }
                else if (!subNode.Expanded)
                {
                    this.AddNodeStateToHashTable(tempModelKey, subNode.Expanded);
                }
            }
        }

        /// <summary>
        /// set states of all nodes
        /// </summary>
        /// <param name="treeNode">tree node</param>
        /// <param name="treeView">tree view</param>
        private void SetTreeNodeState(TreeTableViewNode treeNode, TreeTableView treeView)
        {
            if (treeNode.Nodes == null || treeNode.Nodes.Count == 0)
            {
                return;
            }

            bool? state;

            string tempModelKey = null;

            foreach (TreeTableViewNode subNode in treeNode.Nodes)
            {
                ITreeTableNode modelNode = treeView.GetModelNode(subNode);
                tempModelKey = this.GetNodeModelKey(modelNode);
                state = this.FindNodeStateByNodeModel(tempModelKey);
                if (state == null)
                {
                    subNode.ExpandAll();
                    subNode.Focus(0, true);
                    subNode.Selected = true;
                }
                else
                {
                    // Store display nodes layout
                    if (state == false)
                    {
                        subNode.Collapse();
                    }
                    else if (state == true)
                    {
                        if (subNode.Nodes.Count == 0)
                        {
                            continue;
                        }

                        subNode.Expand();
                        this.SetTreeNodeState(subNode, treeView);
                    }
                }
            }
        }

        /// <summary>
        /// Tb the search_ text changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void TbSearch_TextChanged(object sender, EventArgs e)
        {
            this.RemoveUnsupportedDevices();
        }

        /// <summary>
        /// Vendor_s the selected index changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void Vendor_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.RemoveUnsupportedDevices();
        }

        /// <summary>
        /// Group by category_ change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void GroupByCategory_CheckedChanged(object sender, EventArgs e)
        {
            this.RemoveUnsupportedDevices();
        }

        /// <summary>
        /// called when the selection changed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">parameter of event</param>
        private void OnDeviceCatalogueSelectionChanged(object sender, EventArgs e)
        {
            this.UpdateTextBoxContent();
            this.UpdateButtonEnabled();
        }

        private void UpdateTextBoxContent()
        {
            if (this.deviceCatalogue?.SelectedDeviceIds.Length == 1 && this.deviceCatalogue?.SelectedDevice != null)
            {
                IDeviceDescription description = this.deviceCatalogue.SelectedDevice;
                switch (this.functionMode)
                {
                    default:
                        {
                            IDeviceInfo info = this.GetDeviceInfo(description);
                            if (this.IsEtherCATProject)
                            {
                                this.objectNameTextBox.Text = this.GetDefaultName(info);
                            }
                            else
                            {
                                if (this.IsRTEXDevice == true)
                                {
                                    // -- Axis: device type RTEX
                                    this.SignRTEXDevice(this.GetDefaultName(info));
                                }
                                else
                                {
                                    this.objectNameTextBox.Text = (this.deviceModel != null && this.deviceModel.Equals(info.Name)) ? this.deviceName : this.GetDefaultName(info);
                                }
                            }

                            break;
                        }

                    case FunctionMode.Insert:
                        {
                            this.objectNameTextBox.Text = this.GetSlotDeviceName(description);
                            break;
                        }
                }
            }
            else
            {
                this.objectNameTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// called when the catalogue tree is double clicked
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">parameter of event</param>
        private void OnDeviceCatalogueDoubleClick(object sender, EventArgs e)
        {
            this.DecideDevice();
        }

        #region Form Event
        /// <summary>
        /// called when the text of name textbox has been changed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">parameter of event</param>
        private void ObjectNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.deviceCatalogue?.SelectedDeviceIds != null && this.deviceCatalogue.SelectedDeviceIds.Length == 1)
            {
                IProject project = SystemInstances.Engine.Projects.PrimaryProject;

                // the TextBox is empty
                if (string.IsNullOrWhiteSpace(this.objectNameTextBox.Text))
                {
                    this.errorMessage.SetError(this.objectNameTextBox, Resources.MSG_EMPTY_NAME);
                }

                // the name is not valid identifier
                else if (!GMCommonUtil.IsValidIdentifier(this.objectNameTextBox.Text, false, false, false, false))
                {
                    this.errorMessage.SetError(this.objectNameTextBox, Resources.MSG_INVALID_NAME);
                }

                // the name has used
                else if (this.functionMode != FunctionMode.Insert && this.WorkingNames?.Contains(this.objectNameTextBox.Text) == true)
                {
                    this.errorMessage.SetError(this.objectNameTextBox, Resources.MSG_USED_NAME);
                }

                // the name has used by rtex device setting
                else if (!this.IsEtherCATProject && this.functionMode != FunctionMode.Insert && this.WorkingNames != null
                        && this.ListNameForComparingRTEXDevice.Any(item => this.objectNameTextBox.Text == item))
                {
                    this.errorMessage.SetError(this.objectNameTextBox, Resources.MSG_INVALID_NAME);
                }

                // the name has used 2
                else if (this.functionMode != FunctionMode.Insert && this.WorkingNames != null
                    && !GMObjectsHelper.IsUniqueIdentifier(project.Handle, this.objectNameTextBox.Text))
                {
                    this.errorMessage.SetError(this.objectNameTextBox, Resources.MSG_USED_NAME);
                }
                else
                {
                    this.errorMessage.Clear();
                }
            }

            this.objectNameTextBox.Enabled = this.functionMode != FunctionMode.Insert && this.IsCANRename();
            this.UpdateButtonEnabled();
        }
        #endregion

        /// <summary>
        /// called when the InstallButton is clicked
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">parameter of event</param>
        private void DeviceInstallButton_Click(object sender, EventArgs e)
        {
            this.DeviceInstall();
        }

        /// <summary>
        /// called when a device has been installed into the repository
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">parameter of event</param>
        private void DescriptionInstalled(object sender, DeviceRepositoryEventArgs e)
        {
            try
            {
                if (e.DeviceIdentification.Type != 65)
                {
                    return;
                }

                if (this.repositorySource == null)
                {
                    MessageBox.Show(Resources.System_Repository_Notfound);
                    return;
                }

                string fileName = this.GetPath(this.repositorySource, e.DeviceIdentification);
                XmlDocument ecatxml = new XmlDocument();
                ecatxml.Load(fileName);

                XmlNamespaceManager ns = new XmlNamespaceManager(ecatxml.NameTable);
                ns.AddNamespace("ns", GMProgrammerDefine.DEVICEXMLNS);

                XmlNodeList profileNode = ecatxml.SelectNodes("//ns:Element[@name='Profiles']", ns);

                bool flag = false;
                foreach (XmlNode xn in profileNode)
                {
                    if (xn.InnerText.Equals("[402]"))
                    {
                        flag = true;
                        this.AddDeviceXmlNode(fileName, GMProgrammerDefine.ECATSERVOMOTORNAME, GMProgrammerDefine.ECATSERVOMOTORTYPECATEGORY, GMProgrammerDefine.ECATSERVOMOTORVALUEEN, GMProgrammerDefine.ECATSERVOMOTORVALUEJA, GMProgrammerDefine.ECATSERVOMOTORVALUEZH);
                    }
                }

                if (!flag)
                {
                    this.AddDeviceXmlNode(fileName, GMProgrammerDefine.ECATEXCEPTSERVOMOTORNAME, GMProgrammerDefine.ECATEXCEPTSERVOMOTORTYPECATEGORY, GMProgrammerDefine.ECATEXCEPTSERVOMOTORVALUEEN, GMProgrammerDefine.ECATEXCEPTSERVOMOTORVALUEJA, GMProgrammerDefine.ECATEXCEPTSERVOMOTORVALUEZH);
                }
            }
            catch (Exception exc)
            {
                SystemInstances.MessageService.Error(exc.Message, "ESI_installed");
            }
        }

        /// <summary>
        /// string escape
        /// </summary>
        /// <param name="stName">string</param>
        /// <returns>stirng after escape</returns>
        private string EscapeString(string stName)
        {
            char[] charBuffer = new char[1];

            LStringBuilder escaped = new LStringBuilder(stName.Length * 2);

            foreach (char ch in stName)
            {
                if ((ch >= 'a' && ch <= 'z') ||
                    (ch >= 'A' && ch <= 'Z') ||
                    (ch >= '0' && ch <= '9') ||
                    "_-. ".IndexOf(ch) >= 0)
                {
                    escaped.Append(ch);
                }

                // bytes need to be UTF- 8 encoded
                else
                {
                    charBuffer[0] = ch;

                    // get the UTF- 8 encoded bytes for the character and escape all
                    foreach (int b in Encoding.UTF8.GetBytes(charBuffer))
                    {
                        escaped.AppendFormat("%{0:X2}", (byte)b);
                    }
                }
            }

            return escaped.ToString();
        }

        /// <summary>
        /// Gets file path
        /// </summary>
        /// <param name="location">device location</param>
        /// <param name="id">device identification</param>
        /// <returns>file path</returns>
        private string GetPath(IRepositorySource location, IDeviceIdentification id)
        {
            Uri uri = new Uri(location.LocationUrl);
            string path = uri.LocalPath;
            string file = this.EscapeString(id.Id);
            string version = this.EscapeString(id.Version);
            string deviceFile = id.Type.ToString() + "\\" + file + "\\" + version + "\\" + "device.xml";
            return LongPath.Combine(path, deviceFile);
        }

        /// <summary>
        /// add xml node
        /// </summary>
        /// <param name="stFile">file path</param>
        /// <param name="stName">property name</param>
        /// <param name="stTypeCategory">property category</param>
        /// <param name="stValueEn">value - english</param>
        /// <param name="stValueJa">value - japanese</param>
        /// <param name="stValueCh">value - chinese</param>
        private void AddDeviceXmlNode(string stFile, string stName, string stTypeCategory, string stValueEn, string stValueJa, string stValueCh)
        {
            XmlDocument xdoc = new XmlDocument();

            xdoc.Load(stFile);

            XmlNamespaceManager ns = new XmlNamespaceManager(xdoc.NameTable);
            ns.AddNamespace("ns", GMProgrammerDefine.DEVICEXMLNS);

            XmlNode cateNode = xdoc.SelectSingleNode("//ns:DeviceInfo/ns:SubCategory[not(@ParentTypeCategory)]", ns);
            if (cateNode != null)
            {
                XmlAttribute tmpAttr = xdoc.CreateAttribute("ParentTypeCategory");
                tmpAttr.Value = stTypeCategory;
                cateNode.Attributes.Append(tmpAttr);
            }

            XmlElement xml = xdoc.CreateElement("SubCategory", GMProgrammerDefine.DEVICEXMLNS);
            xml.InnerText = stValueEn;

            // add 'name' attribute to xml subnode
            XmlAttribute xmlAtt = xdoc.CreateAttribute("name");
            xmlAtt.Value = "local:" + stName;
            XmlAttribute xmlAtt1 = xdoc.CreateAttribute("TypeCategory");
            xmlAtt1.Value = stTypeCategory;
            xml.SetAttributeNode(xmlAtt);
            xml.SetAttributeNode(xmlAtt1);

            // add the SubCategory element to the DeviceInfo element
            XmlNode deviceInfoNode = xdoc.SelectSingleNode("//ns:DeviceInfo", ns);
            deviceInfoNode.AppendChild(xml);

            // create Strings element
            XmlElement xelStrings = xdoc.CreateElement("Strings", GMProgrammerDefine.DEVICEXMLNS);

            // add the 'namespace' attribute to the Strings element
            XmlAttribute atttStrings = xdoc.CreateAttribute("namespace");
            atttStrings.Value = "local";
            xelStrings.SetAttributeNode(atttStrings);

            // create the Language - ja element
            XmlElement xelLanguageJa = xdoc.CreateElement("Language", GMProgrammerDefine.DEVICEXMLNS);

            // add the 'lang' attribute to the Language element to lang - ja
            XmlAttribute xelAttrLangJa = xdoc.CreateAttribute("lang");
            xelAttrLangJa.Value = "ja";
            xelLanguageJa.SetAttributeNode(xelAttrLangJa);

            // create the String element
            XmlElement xelStringJa = xdoc.CreateElement("String", GMProgrammerDefine.DEVICEXMLNS);
            xelStringJa.InnerText = stValueJa;

            // add the 'identifier' attribute to the String
            XmlAttribute xelStringAttr = xdoc.CreateAttribute("identifier");
            xelStringAttr.Value = stName;
            xelStringJa.SetAttributeNode(xelStringAttr);

            // add the String element to the Language element
            xelLanguageJa.AppendChild(xelStringJa);

            // create the Language - zh - CHS element
            XmlElement xelLanguageCh = xdoc.CreateElement("Language", GMProgrammerDefine.DEVICEXMLNS);

            // add the 'lang' attribute to the Language element to lang - zh - CHS
            XmlAttribute xelAttrLangCh = xdoc.CreateAttribute("lang");
            xelAttrLangCh.Value = "zh-CHS";
            xelLanguageCh.SetAttributeNode(xelAttrLangCh);

            // create the String element
            XmlElement xelStringCh = xdoc.CreateElement("String", GMProgrammerDefine.DEVICEXMLNS);
            xelStringCh.InnerText = stValueCh;

            // add the 'identifier' attribute to the String
            XmlAttribute xelStringAttr2 = xdoc.CreateAttribute("identifier");
            xelStringAttr2.Value = stName;
            xelStringCh.SetAttributeNode(xelStringAttr2);

            // add the String element to the Language element
            xelLanguageCh.AppendChild(xelStringCh);

            // add the Language element to the Strings element
            xelStrings.AppendChild(xelLanguageJa);
            xelStrings.AppendChild(xelLanguageCh);

            // add the Strings element to the DeviceDescription element
            XmlNode SelectSinDescriptionNode = xdoc.SelectSingleNode("//ns:DeviceDescription", ns);
            SelectSinDescriptionNode.AppendChild(xelStrings);

            // modify xml file
            xdoc.Save(stFile);
        }

        /// <summary>
        /// called when the AddButton is clicked
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">parameter of event</param>
        private void AddDeviceButton_Click(object sender, EventArgs e)
        {
            this.DecideDevice();
        }

        /// <summary>
        /// called when the CloseButton is clicked
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">parameter of event</param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// called when the form shows
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">parameter of event</param>
        private void GMAppendDeviceForm_Shown(object sender, EventArgs e)
        {
            // Edit design axis device
            if (!this.IsEtherCATProject)
            {
                if (this.IsRTEXDevice == true)
                {
                    int posInstanceXLocationIndex = this.objectNameTextBox.Location.X;
                    int deltaLocationX = this.objectNameTextBox.Location.X - this.objectNameLabel.Width - this.objectNameLabel.Location.X;
                    this.objectNameLabel.Text = Resources.ObjectNameLabel_Text;
                    this.objectNameTextBox.Location = new Point(this.objectNameLabel.Location.X + this.objectNameLabel.Width + deltaLocationX, this.objectNameTextBox.Location.Y);

                    // Ajust objectBox width
                    this.objectNameTextBox.Width = this.objectNameTextBox.Width - (this.objectNameTextBox.Location.X - posInstanceXLocationIndex);
                }
            }
        }

        private void SignRTEXDevice(string nameOriginal_In)
        {
            this.NameDevice = string.Format(GMProgrammerDefine.NAMEFORMATDEVICERTEXINSTANCE, nameOriginal_In, this.index);
            this.objectNameTextBox.Text = (string.IsNullOrEmpty(this.NameDevice_SubLevel) || this.deviceModel == null || !this.deviceModel.Equals(nameOriginal_In)) ? string.Format(GMProgrammerDefine.NAMEPREFIXDEVICEAXIS, this.NameDevice) : this.NameDevice_SubLevel;
        }

        /// <summary>
        /// Form close event
        /// </summary>
        /// <param name="sender">The send</param>
        /// <param name="e">The arg</param>
        private void OnFormClose(object sender, FormClosedEventArgs e)
        {
            if (this.targetObject.Name.Equals("EtherCAT_Master_SoftMotion") || this.targetObject.Name.Equals("EtherCAT_Master"))
            {
                TreeTableView controls = ((Control)this.deviceCatalogue).Controls["_devicesView"] as TreeTableView;

                // Clear the Hashtable every time open the dialog
                this.ClearStoreNodeState();

                // Add subitems in branches of dialog
                if (controls.Nodes != null && controls.Nodes.Count > 0)
                {
                    // Write nodes state to hashtable
                    this.ExecStoreNodeState(controls.Nodes[0], controls);
                }

                // Save store nodes state
                GMObjectsHelper.StoredNodeState = this.StoreNodeState;
            }
        }

        /// <summary>
        /// form load event
        /// </summary>
        /// <param name="sender">send device</param>
        /// <param name="e">event information</param>
        private void GMAppendDeviceForm_Load(object sender, EventArgs e)
        {
            this.MaximizeBox = true;
            this.MinimizeBox = true;

            // adapt for two monitors
            if (GMOptionsHelper.HasAppendDeviceDialogSize())
            {
                if (GMOptionsHelper.HasAppendDevicePanelSize())
                {
                    this.Size = GMOptionsHelper.AppendDeviceDialogSize;
                }
            }

            // adapt for two monitors
            if (GMOptionsHelper.HasAppendDeviceLocation())
            {
                Point preLocation = new Point(GMOptionsHelper.AppendDeviceDialogLocation.X, GMOptionsHelper.AppendDeviceDialogLocation.Y);
                bool match = Screen.AllScreens.ToList().Any(screen =>
                {
                    return (preLocation.X < screen.Bounds.X + screen.Bounds.Width && preLocation.X + this.Width > screen.Bounds.X
                            && preLocation.Y < screen.Bounds.Y + screen.Bounds.Height && preLocation.Y + this.Height > screen.Bounds.Y);
                });

                if (match)
                {
                    this.Location = preLocation;
                }
                else
                {
                    this.StartPosition = FormStartPosition.CenterScreen;
                }
            }
            else
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }
        }

        /// <summary>
        /// Devices the updated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The DeviceRepositoryEventArgs.</param>
        private void DeviceUpdated(object sender, DeviceRepositoryEventArgs e)
        {
            DeviceIdentification device = new DeviceIdentification(e.DeviceIdentification);
            if (!this.exDevices.ContainsKey(device))
            {
                if (e.DeviceIdentification.Type == 65)
                {
                    this.exDevices.Add(device, 1);
                }
                else if (e.DeviceIdentification.Type == 101)
                {
                    this.exDevices.Add(device, 0);
                }
            }

            if (!this.installtedDeviceIds.Contains(e.DeviceIdentification))
            {
                this.installtedDeviceIds.Add(e.DeviceIdentification);
            }
        }

        /// <summary>
        /// Devices the installed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The DeviceRepositoryEventArgs.</param>
        private void DeviceInstalled(object sender, DeviceRepositoryEventArgs e)
        {
            DeviceIdentification device = new DeviceIdentification(e.DeviceIdentification);
            if (e.DeviceIdentification.Type == 65)
            {
                this.exDevices.Add(device, 1);
            }
            else if (e.DeviceIdentification.Type == 101)
            {
                this.exDevices.Add(device, 0);
            }

            if (!this.installtedDeviceIds.Contains(e.DeviceIdentification))
            {
                this.installtedDeviceIds.Add(e.DeviceIdentification);
            }
        }

        /// <summary>
        /// Foucs the treetableview.
        /// </summary>
        private void FocusTreeTableView()
        {
            IDeviceIdentification[] ids = new IDeviceIdentification[this.installtedDeviceIds.Count];
            this.installtedDeviceIds.CopyTo(ids);
            this.deviceCatalogue.SelectedDeviceIds = ids;
            this.installtedDeviceIds.Clear();
        }

        /// <summary>
        /// Uninstalls the button_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void UnInstallButtonClick(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.unInstallButton.Enabled = false;
                if (this.repositorySource != null && this.deviceCatalogue != null)
                {
                    List<IDeviceIdentification> selectesIds = new List<IDeviceIdentification>(this.deviceCatalogue.SelectedDeviceIds);
                    if (GMCommonUtil.IsRemoveDeviceFromProject(this.targetObject.ProjectHandle, selectesIds))
                    {
                        foreach (IDeviceIdentification id in this.deviceCatalogue.SelectedDeviceIds)
                        {
                            IDeviceRepository repository = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IDeviceRepository>();
                            repository.RemoveDevice(id, this.repositorySource);
                            DeviceIdentification device = new DeviceIdentification(id);
                            this.exDevices.Remove(device);
                        }

                        this.SaveDeviceCache();
                        this.UpdateDeviceCatalogue();
                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Gets all devices from cache file
        /// </summary>
        /// <param name="location">device location</param>
        /// <returns>device list</returns>
        private LDictionary<DeviceIdentification, int> GetAllDevicesFromCache(IRepositorySource location)
        {
            LDictionary<DeviceIdentification, int> results = new LDictionary<DeviceIdentification, int>();
            try
            {
                string deviceCachePath = this.GetDeviceCachePath(location);
                if (LongPathFile.Exists(deviceCachePath))
                {
                    Stream stream = LongPathFile.Open(deviceCachePath, FileMode.Open, FileAccess.Read, FileShare.Read, 10000, FileOptions.None);
                    if (stream != null)
                    {
                        try
                        {
                            XmlTextReader reader = new XmlTextReader(stream);
                            reader.XmlResolver = null;
                            reader.Read();

                            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (reader.Name)
                                    {
                                        case "ExDeviceCacheDescription":
                                            {
                                                reader.Read();
                                                break;
                                            }

                                        case "DeviceIdentification":
                                            {
                                                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                                                {
                                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "DeviceIdentification")
                                                    {
                                                        DeviceIdentification id = this.ReadDeviceIdentification(reader);
                                                        if (id != null)
                                                        {
                                                            if (id.Type == 65)
                                                            {
                                                                results.Add(id, 1);
                                                            }
                                                            else if (id.Type == 101)
                                                            {
                                                                results.Add(id, 0);
                                                            }

                                                            // read the 'DeviceIdentification' end element
                                                            reader.Skip();

                                                            // read the trailing whitespace
                                                            reader.Skip();
                                                        }
                                                    }
                                                }

                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    reader.Skip();
                                }
                            }
                        }
                        finally
                        {
                            stream.Close();
                        }
                    }
                }
                else
                {
                    SystemInstances.MessageService.Error(
                        string.Format(Resources.FileNotFound, this.GetDeviceCachePath(this.repositorySource)),
                        "ExDeviceCacheNotFound");
                }
            }
            catch
            {
                results = null;
            }

            return results;
        }

        /// <summary>
        /// read device id
        /// </summary>
        /// <param name="reader">the reader of device cache</param>
        /// <returns>device id</returns>
        private DeviceIdentification ReadDeviceIdentification(XmlTextReader reader)
        {
            if (reader.IsEmptyElement)
            {
                throw new XmlException("Node 'DeviceIdentification' must not be empty");
            }

            int type = 0;
            string id = " ";
            string version = " ";

            if (!reader.IsEmptyElement)
            {
                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "Type":
                                {
                                    type = int.Parse(reader.ReadElementString().Trim());
                                    break;
                                }

                            case "Id":
                                {
                                    id = string.Intern(reader.ReadElementString().Trim());
                                    break;
                                }

                            case "Version":
                                {
                                    version = string.Intern(reader.ReadElementString());
                                    break;
                                }

                            default:
                                {
                                    reader.Skip();
                                    break;
                                }
                        }
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }

            if (type == 0 || string.IsNullOrEmpty(id) || string.IsNullOrEmpty(version))
            {
                return null;
            }

            return new DeviceIdentification(type, id, version);
        }

        /// <summary>
        /// Gets the full path of a device cache file
        /// </summary>
        /// <param name="location">The location of a device repository</param>
        /// <returns>The full path of a device cache file</returns>
        private string GetDeviceCachePath(IRepositorySource location)
        {
            if (location != null)
            {
                Uri uri = new Uri(location.LocationUrl);
                if (uri != null && uri.IsFile)
                {
                    return LongPath.Combine(uri.LocalPath, "exdevicecache.xml");
                }
            }

            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMAppendDeviceForm));
            this.deviceListPanel = new System.Windows.Forms.Panel();
            this.objectNameTextBox = new System.Windows.Forms.TextBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.addDeviceButton = new System.Windows.Forms.Button();
            this.errorMessage = new System.Windows.Forms.ErrorProvider(this.components);
            this.objectNameLabel = new System.Windows.Forms.Label();
            this.targetDeviceLabel = new System.Windows.Forms.Label();
            this.deviceInstallButton = new System.Windows.Forms.Button();
            this.deviceLabel = new System.Windows.Forms.Label();
            this.unInstallButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorMessage)).BeginInit();
            this.SuspendLayout();
            //
            // deviceListPanel
            //
            resources.ApplyResources(this.deviceListPanel, "deviceListPanel");
            this.deviceListPanel.Name = "deviceListPanel";
            //
            // objectNameTextBox
            //
            resources.ApplyResources(this.objectNameTextBox, "objectNameTextBox");
            this.objectNameTextBox.Name = "objectNameTextBox";
            this.objectNameTextBox.TextChanged += new System.EventHandler(this.ObjectNameTextBox_TextChanged);
            //
            // closeButton
            //
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            //
            // addDeviceButton
            //
            resources.ApplyResources(this.addDeviceButton, "addDeviceButton");
            this.addDeviceButton.Name = "addDeviceButton";
            this.addDeviceButton.UseVisualStyleBackColor = true;
            this.addDeviceButton.Click += new System.EventHandler(this.AddDeviceButton_Click);
            //
            // errorMessage
            //
            this.errorMessage.ContainerControl = this;
            //
            // objectNameLabel
            //
            resources.ApplyResources(this.objectNameLabel, "objectNameLabel");
            this.objectNameLabel.Name = "objectNameLabel";
            //
            // targetDeviceLabel
            //
            resources.ApplyResources(this.targetDeviceLabel, "targetDeviceLabel");
            this.targetDeviceLabel.Name = "targetDeviceLabel";
            //
            // deviceInstallButton
            //
            resources.ApplyResources(this.deviceInstallButton, "deviceInstallButton");
            this.deviceInstallButton.Name = "deviceInstallButton";
            this.deviceInstallButton.UseVisualStyleBackColor = true;
            this.deviceInstallButton.Click += new System.EventHandler(this.DeviceInstallButton_Click);
            //
            // deviceLabel
            //
            resources.ApplyResources(this.deviceLabel, "deviceLabel");
            this.deviceLabel.Name = "deviceLabel";
            //
            // unInstallButton
            //
            resources.ApplyResources(this.unInstallButton, "unInstallButton");
            this.unInstallButton.Name = "unInstallButton";
            this.unInstallButton.UseVisualStyleBackColor = true;
            this.unInstallButton.Click += new System.EventHandler(this.UnInstallButtonClick);
            //
            // GMAppendDeviceForm
            //
            this.AcceptButton = this.addDeviceButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.unInstallButton);
            this.Controls.Add(this.deviceInstallButton);
            this.Controls.Add(this.deviceLabel);
            this.Controls.Add(this.targetDeviceLabel);
            this.Controls.Add(this.deviceListPanel);
            this.Controls.Add(this.addDeviceButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.objectNameLabel);
            this.Controls.Add(this.objectNameTextBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMAppendDeviceForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClose);
            this.Load += new System.EventHandler(this.GMAppendDeviceForm_Load);
            this.Shown += new System.EventHandler(this.GMAppendDeviceForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.errorMessage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// the TextBox to rename the device
        /// </summary>
        protected System.Windows.Forms.TextBox objectNameTextBox;

        /// <summary>
        /// the button to close the dialog
        /// </summary>
        protected System.Windows.Forms.Button closeButton;

        /// <summary>
        /// the button to add the device
        /// </summary>
        protected System.Windows.Forms.Button addDeviceButton;

        /// <summary>
        /// the container of device tree
        /// </summary>
        protected System.Windows.Forms.Panel deviceListPanel;

        /// <summary>
        /// message of warning, ...
        /// </summary>
        protected System.Windows.Forms.ErrorProvider errorMessage;

        /// <summary>
        /// object name label
        /// </summary>
        private System.Windows.Forms.Label objectNameLabel;

        /// <summary>
        /// target device label
        /// </summary>
        private System.Windows.Forms.Label targetDeviceLabel;

        /// <summary>
        /// the button to install device
        /// </summary>
        private System.Windows.Forms.Button deviceInstallButton;

        /// <summary>
        /// device label
        /// </summary>
        private System.Windows.Forms.Label deviceLabel;

        /// <summary>
        /// button un install device
        /// </summary>
        private System.Windows.Forms.Button unInstallButton;
    }
}
