/*
 * Lets the user pick a PLC model, one of its versions and a programming language when a device is
 * added, and exposes the choices through two properties. OnLoad reads every device from the system
 * device repository and narrows them with a catalogue filter, or with a fallback check when the
 * filter can't be created. It keeps the matching versions in plcDevices and lists each Id and Type
 * pair once in the device box. Choosing a device rebuilds the version list from plcDevices, and
 * the language box lists the implementation object factories found in the plug-in cache. The OK
 * button is enabled only while all three boxes have a selection, and DeviceDescription looks the
 * chosen version up again in plcDevices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.ImplementationObject;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /// <summary>
    /// Form that is used in Add device dialog as wizard 
    /// to setting the initial device and language 
    /// </summary>
    [TypeGuid("{3D9AA6A8-1250-4A4E-9327-10BAF7AB110B}")]
    public partial class WizardForm : Form
   {
        //Store all the plcs device in the list
        List<IDeviceDescription> plcDevices = new List<IDeviceDescription>();
        #region constructor

        /// <summary>
        /// Constructor for designer
        /// </summary>
        public WizardForm() 
        {
            InitializeComponent();
        }
        #endregion

        #region properties

        /// <summary>
        /// The device description of the selected device in this form
        /// </summary>
        internal IDeviceDescription DeviceDescription
        {
            get
            {
                DeviceDescriptionEntry devicedescription = deviceComboBox.SelectedItem as DeviceDescriptionEntry;
                // This gives null unless both a model and a version are selected; the OK
                // button checks the model, the version and the language.
                if (devicedescription != null && versionCombox.SelectedItem!=null)
                {
                    DeviceDescriptionEntry devicedescriptionversion = null;
                    // Every stored entry is scanned without stopping at the first hit, so when
                    // several share Id, Type and version text, the last one in plcDevices is
                    // returned. Id is compared with Equals, so its case must match exactly, and
                    // Version is compared with the text shown in the version box.
                    foreach (IDeviceDescription dev in plcDevices)
                    {
                        if (dev.DeviceIdentification.Id.Equals(devicedescription.DeviceDescription.DeviceIdentification.Id)
                            && dev.DeviceIdentification.Type == devicedescription.DeviceDescription.DeviceIdentification.Type
                            && dev.DeviceIdentification.Version == versionCombox.SelectedItem.ToString())
                        {
                            devicedescriptionversion = new DeviceDescriptionEntry(dev);
                        }
                    }
                    return devicedescriptionversion.DeviceDescription;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The ImplementationObjectFactory of the selected language in this form
        /// </summary>
        internal IImplementationObjectFactory ImplementationObjectFactory
        {
            get
            {
                // Null when nothing is selected or the selected item is not an
                // ImplObjectFactoryEntry.
                ImplObjectFactoryEntry objf = languageComboBox.SelectedItem as ImplObjectFactoryEntry;
                if (objf != null)
                {
                    return objf.Factory;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region methods
        /// <summary>
        ///   Fills the device and language selections when the form is loaded
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // base.OnLoad raises the Load event before any list is filled.
                base.OnLoad(e);
                IDeviceRepository devicerepository = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IDeviceRepository>();
                if (devicerepository == null)
                {
                    // Any exception thrown in this try block goes to the catch at the end. That
                    // catch only shows the message as a warning, and the form stays open with
                    // whatever lists were filled so far.
                    throw new Exception("Device is not exist.");
                }
                Dictionary<DeviceIdAndType, IDeviceDescription> deviceDescriptions = new Dictionary<DeviceIdAndType, IDeviceDescription>();
                IDeviceCatalogueFilter plcfilter;
                try
                {
                    plcfilter = ComponentManager.Singleton.CreateInstance<IDeviceCatalogueFilter>(GMProgrammerGuidDefine.GUIDPLCFILTER);
                }
                catch
                {
                    _3S.ElreVia.Core.SystemInstances.Engine.MessageService.Warning("Failed when creating device filter. Will try to find device without device filter.");
                    plcfilter =  null;
                }
                foreach (IDeviceDescription device in devicerepository.GetAllDevices())
                {
                    if (plcfilter != null)
                    {
                        //here controller filter for  ID
                        if (!plcfilter.Match(device))
                        {
                            continue;
                        }

                        // Only the listed Ids of Type 4102 pass, whatever their case.
                        if (device.DeviceIdentification.Type!=4102||!(device.DeviceIdentification.Id.ToLower().Equals("16A9 0001".ToLower())||
                            device.DeviceIdentification.Id.ToLower().Equals("16A9 0002".ToLower())||
                            device.DeviceIdentification.Id.ToLower().Equals("16A9 0006".ToLower())||
                            device.DeviceIdentification.Id.ToLower().Equals("16A9 0007".ToLower())||
                            device.DeviceIdentification.Id.ToLower().Equals("16A9 0008".ToLower())))                          
                        {
                            continue;
                        }
                        
                        // Only devices that pass on the filter path are stored in plcDevices, one
                        // entry per version. The version list and the DeviceDescription property
                        // both read from this list.
                        plcDevices.Add(device);
                    }
                    else
                    {
                        if (!device.AllowTopLevel) 
                        {
                            continue;
                        }
                        if (device.HideInCatalogue) 
                        {
                            continue;
                        }
                        if (device.DeviceIdentification.Type != 4102)
                        {
                            continue;
                        }
                    }
                    // The key holds only Id and Type, so versions of one model overwrite each
                    // other and the device box shows each model once. Which version's description
                    // stays depends on the order in which GetAllDevices returns them.
                    DeviceIdAndType devideIdAndType = new DeviceIdAndType(device.DeviceIdentification.Id, device.DeviceIdentification.Type);
                    deviceDescriptions[devideIdAndType] = device;
                }
                DeviceDescriptionEntry devicedescriptionentry = null;
                foreach (IDeviceDescription dev in deviceDescriptions.Values)
                {
                    DeviceDescriptionEntry desc = new DeviceDescriptionEntry(dev);
                    deviceComboBox.Items.Add(desc);
                    //Transfer to default device
                    if (desc.DeviceDescription.DeviceIdentification.Id.Equals("16A9 0001", StringComparison.OrdinalIgnoreCase)&&desc.DeviceDescription.DeviceIdentification.Type==4102)
                    {
                        devicedescriptionentry = desc;
                    }
                }
                if (deviceComboBox.Items.Count > 0)
                {
                    if (devicedescriptionentry != null)
                    {
                        // Setting the selection raises SelectedIndexChanged, so the version list
                        // is built here, before any language has been selected.
                        deviceComboBox.SelectedItem = devicedescriptionentry;
                    }
                    else
                    {
                        // The box is Sorted, so index 0 is the first entry in sorted display
                        // order.
                        deviceComboBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    throw new Exception("Suitable device is not exist.");
                }

                ImplObjectFactoryEntry gmprogrammerimplobjectfactory = null;
                // GetTypesFast yields the guid of each plug-in type registered for
                // IImplementationObjectFactory, and each guid becomes one language entry.
                foreach (Guid implfactoryguid in ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IImplementationObjectFactory).FullName, null))
                {
                    IImplementationObjectFactory implfactory = ComponentManager.Singleton.CreateInstance<IImplementationObjectFactory>(implfactoryguid);
                    ImplObjectFactoryEntry implfactoryentry = new ImplObjectFactoryEntry(implfactoryguid, implfactory);
                    // When EnableIL is off, the factory with the IL guid is left out of the list.
                    if (!GMOptionsHelper.EnableIL && implfactoryguid == GMProgrammerGuidDefine.GUIDILIMPLEMENTATIONOBJECTFACTORY)
                    {
                        continue;
                    }
                    languageComboBox.Items.Add(implfactoryentry);
                    // The factory with the LD guid is kept as the default. Without it, the first
                    // sorted entry is selected.
                    if (implfactoryguid == GMProgrammerGuidDefine.GUIDLDIMPLEMENTATIONOBJECTFACTORY)
                    {
                        gmprogrammerimplobjectfactory = implfactoryentry;
                    }
                }
                if (languageComboBox.Items.Count > 0)
                {
                    if (gmprogrammerimplobjectfactory != null)
                    {
                        languageComboBox.SelectedItem = gmprogrammerimplobjectfactory;
                    }
                    else
                    {
                        languageComboBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    throw new Exception("Suitable program language is not exist.");
                }

                // Sets the OK button from the final state of all three boxes, after both lists
                // have been filled and selected.
                UpdateControlStates();
            }
            catch (Exception exception)
            {
                _3S.ElreVia.Core.SystemInstances.Engine.MessageService.Warning(exception.Message);
                return;
            }
        }

        /// <summary>
        /// Enables the OK button only when a device, a version and a language are selected
        /// </summary>
        private void UpdateControlStates()
        {
            if (deviceComboBox.SelectedItem != null && versionCombox.SelectedItem != null && languageComboBox.SelectedItem != null)
            {
                okButton.Enabled = true;
            }
            else
            {
                okButton.Enabled = false;
            }
        }

        /// <summary>
        /// Select index change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is updated again after the version list is rebuilt, because its state depends
            // on the version.
            UpdateControlStates();
            // Versions of the previously chosen model are removed before the new model's versions
            // are added.
            versionCombox.Items.Clear();
            //获取当期选定的plc
            DeviceDescriptionEntry dd = (DeviceDescriptionEntry)deviceComboBox.SelectedItem;
            foreach (IDeviceDescription dev in plcDevices)
            {
                if (dev.DeviceIdentification.Id.Equals(dd.DeviceDescription.DeviceIdentification.Id) && dev.DeviceIdentification.Type == dd.DeviceDescription.DeviceIdentification.Type) //当选择plc的id和类型与所有的plc的id和类型一样
                {
                    if (dev.DeviceIdentification.Version.CompareTo("2.0.1.0") >= 0)
                    {
                        versionCombox.Items.Add(dev.DeviceIdentification.Version);
                    }
                }
            }
            // The box is Sorted, so the last index holds the greatest version text, which becomes
            // the default. When no version passed, Count - 1 is -1, which leaves nothing selected
            // and keeps OK disabled.
            versionCombox.SelectedIndex = versionCombox.Items.Count - 1;
            UpdateControlStates();
        }

        /// <summary>
        /// Language selection index change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LanguageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A language change can only affect the OK button, since the device and version lists
            // do not depend on the language.
            UpdateControlStates();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it exists; base.Dispose then releases the form and
            // its controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
