/*
 * Wraps an original toggle command for the online config mode and passes almost every UI query
 * straight to it. While the wrapped command runs, two handlers are attached for that call only.
 * When the hidden online config mode application is added, one handler records and switches off
 * the device's diagnosis flag and adds a required library to matching devices under the same host.
 * Before that hidden application compiles, the other handler rebuilds its language model from the
 * drive devices under the same host. AddedToUI must run before ExecuteBatch, because it creates
 * the device buffer both handlers read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMRTEX.Commissioning.AddFBInstance{
    [TypeGuid("{734E986E-5DEA-410E-8BC7-AE7FAE3F496F}")]
    internal class GMOnlineConfigMode: ICustomizedToggleCommand{
        /// <summary>
        /// Holds the diagnosis flag that was on the device when the hidden application was added.
        /// OnObjectAdded sets it, and ExecuteBatch restores the flag and clears this field once the
        /// command ends unchecked.
        /// </summary>
        private bool bEnableDiagnosis = false;
        /// <summary>
        /// Module types treated as drives; IsSMDriveModuleType and GetAllSoftMotionDevices look at
        /// this list alone.
        /// </summary>
        private static readonly IList<int> SmDriveModuletypes = Fun.Tuple<int>(1024, 1025, 1026, 1027, 1030, 1248, 1029);
        private static readonly IList<int> SmEncoderModuletypes = Fun.Tuple<int>(1152, 1154, 1155);
        /// <summary>
        /// Union of the drive and encoder types, used only by IsSMDevice to decide which devices
        /// enter the buffer.
        /// </summary>
        private static readonly IEnumerable<int> SmDriveEncoderModuletypes =  Fun.Join(SmDriveModuletypes, SmEncoderModuletypes);

        /// <summary>
        /// Buffer of devices with a child connector of any drive or encoder type; it stays null
        /// until AddedToUI creates it.
        /// </summary>
        private IDeviceManagerBuffer dmbSM;
        /// <summary>
        /// Reads and writes EnableDiagnosis on the driver info of the device object that
        /// GMObjectsHelper returns. Every exception is swallowed, so the getter returns false when
        /// the object is missing, its driver info is not IDriverInfo8, or any step throws.
        /// </summary>
        public bool DeviceEnableDiagnosis
        {
            get{
                IMetaObject metaObject = GMObjectsHelper.GetMetaObject(SpecifiedObject.Device_Object);
                try{
                    if (metaObject != null){
                    // The getter opens the object for modification even though it only reads, so
                    // the finally block must always release it.
                    metaObject = SystemInstances.ObjectMgr.GetObjectToModify(metaObject);
                        if (((IDeviceObject2)metaObject?.Object).DriverInfo is IDriverInfo8 driverInfo){
                        return driverInfo.EnableDiagnosis;
                    }
                }
                }
                catch{
                }
                finally{
                    // The getter passes false here because it changed nothing, while the setter
                    // below passes true so the new flag is kept.
                    if (metaObject != null && metaObject.IsToModify){
                        SystemInstances.ObjectMgr.SetObject(metaObject, false, null);
                    }
                }
                return false;
            }
            set{
                IMetaObject metaObject = GMObjectsHelper.GetMetaObject(SpecifiedObject.Device_Object);
                try{
                    if (metaObject != null){
                        metaObject = SystemInstances.ObjectMgr.GetObjectToModify(metaObject);
                        if (((IDeviceObject2)metaObject?.Object).DriverInfo is IDriverInfo8 driverInfo){
                            driverInfo.EnableDiagnosis = value;
                        }
                    }
                }
                catch{
                }
                finally{
                    if (metaObject != null && metaObject.IsToModify){
                        SystemInstances.ObjectMgr.SetObject(metaObject, true, null);
                    }
                }
            }
        }


        #region interface method
        public Guid OriginalCommandGuid{
            get{
                return GMProgrammerGuidDefine.GUIDONLINECONFIGMODECOMMAND;
            }
        }
        
        public void AddedToUI(ICommand originalCommand){
            IDeviceManager devmgr = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IDeviceManager>();
            // The filter IsSMDevice runs per device, so the buffer's DeviceGuids later holds only
            // drive or encoder devices.
            dmbSM = devmgr.CreateDeviceBuffer(IsSMDevice);
            originalCommand.AddedToUI();
        }
        
        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IToggleCommand originalCommand){
            return originalCommand.CreateBatchArguments();
        }
        
        public void ExecuteBatch(string[] arguments, ICommand originalCommand){
            // Editors are saved only while the command is still unchecked, that is, just before
            // the mode is switched on.
            if (!((IToggleCommand)originalCommand).Checked){
                SystemInstances.Engine.EditorManager.SaveAllEditors(true);
            }

            SystemInstances.LanguageModelMgr.BeforeCompile += BeforeCompile;
            // Reflection reads the delegate behind the manager's BeforeCompile event so that one
            // specific handler can be found. The value is a snapshot, and the same snapshot is
            // used later to reattach that handler.
            var flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic |
                BindingFlags.Instance | BindingFlags.IgnoreCase;
            FieldInfo fieldInfo = SystemInstances.LanguageModelMgr.GetType().GetField("BeforeCompile", flags);
            object evntObject = fieldInfo.GetValue(SystemInstances.LanguageModelMgr);
            if (evntObject != null && evntObject is Delegate){
                Delegate eventDelegate = evntObject as Delegate;
                Delegate[] invocationList = eventDelegate.GetInvocationList();
                foreach (Delegate item in invocationList){
                    // A handler matches only when its method is named OnBeforeCompile and its
                    // target's ToString equals the fixed type name. Each match is removed through
                    // the interface's event, so it does not run while the command executes.
                    if (item.Method.Name.ToString().Equals("OnBeforeCompile")
                        && item.Target != null
                        && item.Target.ToString().Equals("_3S.CoDeSys.DeviceEditorSoftMotion.StaticSoftMotionEditor"))
                    {
                        typeof(ILanguageModelManager).GetEvent("BeforeCompile").RemoveEventHandler(SystemInstances.LanguageModelMgr, item);
                    }
                }
            }
            // Added for this call only, so OnObjectAdded reacts just to objects created by the
            // wrapped command.
            SystemInstances.ObjectMgr.ObjectAdded += OnObjectAdded;

            if (originalCommand is IToggleCommand command){
                originalCommand.ExecuteBatch(arguments);
                // After the original command runs, Checked false means the mode has just been
                // left. The diagnosis flag saved in OnObjectAdded is written back, and every open
                // editor is reloaded.
                if (!command.Checked && SystemInstances.Engine.Projects.PrimaryProject != null){
                    if (bEnableDiagnosis){
                        DeviceEnableDiagnosis = true;
                        bEnableDiagnosis = false;
                    }
                    foreach (IEditorView editorView in SystemInstances.Engine.Frame.GetEditorViews()){
                        editorView.Editor.Reload();
                    }
                }
            }

            // Both handlers are detached in the reverse order of attaching.
            SystemInstances.ObjectMgr.ObjectAdded -= OnObjectAdded;
            SystemInstances.LanguageModelMgr.BeforeCompile -= BeforeCompile;

            // Uses the same match test as the removal above to reattach the handlers taken from
            // the earlier snapshot.
            if (evntObject != null && evntObject is Delegate eventDelegate2){
                Delegate[] invocationList = eventDelegate2.GetInvocationList();
                foreach (Delegate item in invocationList){
                    if (item.Method.Name.ToString().Equals("OnBeforeCompile")
                        && item.Target != null
                        && item.Target.ToString().Equals("_3S.CoDeSys.DeviceEditorSoftMotion.StaticSoftMotionEditor"))
                    {
                        typeof(ILanguageModelManager).GetEvent("BeforeCompile").AddEventHandler(SystemInstances.LanguageModelMgr, item);
                    }
                }
            }
        }
        
        public String[] GetBatchCommand(ICommand originalCommand){
            return originalCommand.BatchCommand;
        }
        
        public Guid GetCategory(ICommand originalCommand){
            return originalCommand.Category;
        }
        
        public bool GetChecked(IToggleCommand originalCommand){
            return originalCommand.Checked;
        }
        
        public string GetDescription(ICommand originalCommand){
            return originalCommand.Description;
        }
        
        public bool GetEnabled(ICommand originalCommand){
            return originalCommand.Enabled;
        }
        
        public Icon GetLargeIcon(ICommand originalCommand){
            return originalCommand.LargeIcon;
        }
        
        public string GetName(ICommand originalCommand){
            return originalCommand.Name;
        }
        
        public bool GetRadioCheck(IToggleCommand originalCommand){
            return originalCommand.RadioCheck;
        }
        
        public Icon GetSmallIcon(ICommand originalCommand){
            return originalCommand.SmallIcon;
        }
        
        public string GetToolTipText(ICommand originalCommand){
            return originalCommand.ToolTipText;
        }
        
        public bool IsVisible(bool bContextMenu, ICommand originalCommand){
            // On GM1P devices the command is always hidden, whatever the original command reports.
            if (GMObjectsHelper.IsGM1PDevice()) return false;
            else return originalCommand.IsVisible(bContextMenu);
        }

        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }
        #endregion

        #region private method

        /// <summary>
        /// Checks the drive list only, so encoder module types give false.
        /// </summary>
        public bool IsSMDriveModuleType(int iModuleType)
        {
            return Fun.Exists(SmDriveModuletypes, t => t == iModuleType);
        }

        /// <summary>
        /// Follows ParentObjectGuid up to the stub whose parent is empty and returns that root. It
        /// returns null when the guid is empty or the object does not exist. Two objects count as
        /// sharing a host when their roots have the same ObjectGuid.
        /// </summary>
        internal static IMetaObjectStub GetHostStub(int nProjectHandle, Guid objectGuid){
            if (objectGuid != Guid.Empty && SystemInstances.ObjectMgr.ExistsObject(nProjectHandle, objectGuid))
            {
                IMetaObjectStub result = SystemInstances.ObjectMgr.GetMetaObjectStub(nProjectHandle, objectGuid);
                while (result.ParentObjectGuid != Guid.Empty)
                {
                    result = SystemInstances.ObjectMgr.GetMetaObjectStub(nProjectHandle, result.ParentObjectGuid);
                }
                return result;
            }
            return null;
        }


        /// <summary>
        /// Before compiling the hidden online config mode application, rebuilds its language model for the soft motion devices
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">Contains necessary information on compiling</param>
        private void BeforeCompile(object sender, CompileEventArgs e)
        {
            Guid appGuid = e.ApplicationGuid;
            IProject pj = SystemInstances.Engine.Projects.PrimaryProject;

            // Compiles of any other application, or with no project open, return here untouched.
            if (pj == null || !SystemInstances.ObjectMgr.ExistsObject(pj.Handle, appGuid)) return;

            IMetaObjectStub mosCurrentApp = SystemInstances.ObjectMgr.GetMetaObjectStub(pj.Handle, appGuid);
            if (!mosCurrentApp.ObjectType.Name.Equals("HiddenApplicationObject") || !mosCurrentApp.Name.Contains("HiddenOnlineConfigModeApp")) return;

            IEnumerable<Guid> allSoftMotionDevices = GetAllSoftMotionDevices(appGuid, pj.Handle);
            IMetaObjectStub hostStub = GetHostStub(pj.Handle, appGuid);
            // GetAllSoftMotionDevices is a lazy iterator, so the device list is only built when
            // PutLanguageModel enumerates it, after the old model has been removed.
            Commissioning.RemoveLanguageModel(pj.Handle, appGuid);
            Commissioning.PutLanguageModel(appGuid, hostStub.ObjectGuid, allSoftMotionDevices, pj.Handle);
        }

        private void OnObjectAdded(object sender, ObjectEventArgs e){
            // Only the hidden config mode application triggers this. The device's diagnosis is
            // switched off while the mode is active and the old value is kept for ExecuteBatch.
            if (IsHiddenApplication(e.ProjectHandle, e.ObjectGuid)){
                bEnableDiagnosis = DeviceEnableDiagnosis;
                if (bEnableDiagnosis){
                    DeviceEnableDiagnosis = false;
                }
                AddPMCRequiredLib(e.ObjectGuid);
            }
        }

        /// <summary>
        /// For each buffered device whose root host equals the application's root host, every
        /// connector is checked. If the device's non-simulation identification type is 1029, the
        /// library is added to every connector's required libs, using the device's own version.
        /// </summary>
        private void AddPMCRequiredLib(Guid guidApp)
        {
            if (SystemInstances.Engine.Projects.PrimaryProject == null)
            {
                return;
            }
            int nProjectHandle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
            IMetaObjectStub mosCurrentApp = SystemInstances.ObjectMgr.GetMetaObjectStub(nProjectHandle, guidApp);
            if (mosCurrentApp == null)
            {
                return;
            }
            IMetaObjectStub mosHost = GetHostStub(nProjectHandle, mosCurrentApp.ObjectGuid);
            // Fun.ToArr takes a copy of the guids before the loop opens and saves devices.
            foreach (Guid guid in Fun.ToArr(dmbSM.DeviceGuids))
            {
                if (GetHostStub(nProjectHandle, guid).ObjectGuid == mosHost.ObjectGuid)
                {
                    IMetaObject metaObject = null;
                    // Errors are swallowed per device, so one failing device does not stop the
                    // others. The opened device is released in finally.
                    try
                    {
                        // Type and version are read from a separate read copy, while only the
                        // modifiable copy is changed and saved.
                        IMetaObject objectToRead = SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, guid);
                        metaObject = SystemInstances.ObjectMgr.GetObjectToModify(nProjectHandle, guid);
                        foreach (IConnector10 item in ((IDeviceObject3)metaObject.Object).Connectors)
                        {
                            // The check does not depend on the connector, so for a type 1029
                            // device the library is added once per connector.
                            if (((IDeviceObject5)objectToRead.Object).DeviceIdentificationNoSimulation.Type == 1029)
                            {
                                ((IRequiredLibsList2)item.DriverInfo.RequiredLibs).AddRequiredLib("LorvolinOriginalLibrary", "Lorvolin Corporation", ((IDeviceObject3)objectToRead.Object).DeviceIdentification.Version, "PANA_LIB", "LorvolinOrgLibrary");
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (metaObject != null && metaObject.IsToModify)
                        {
                            SystemInstances.ObjectMgr.SetObject(metaObject, true, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as the device has at least one child connector of any drive or
        /// encoder type. For example, a device with only an encoder child connector still enters
        /// the buffer.
        /// </summary>
        private bool IsSMDevice(IDeviceManagerInfo deviceInfo)
        {
            foreach (int nodeType in SmDriveEncoderModuletypes)
            {
                if (deviceInfo.FindConnectors(nodeType, ConnectorRole.Child).Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsHiddenApplication(int iProjectHandle, Guid guid)
        {
            // A negative handle is replaced with the primary project's handle.
            if(iProjectHandle < 0)
            {
                iProjectHandle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
            }
            IMetaObjectStub iMetaObjeceStub = SystemInstances.ObjectMgr.GetMetaObjectStub(iProjectHandle, guid);
            
            // Matches when the type name is exactly HiddenApplicationObject and the object name
            // contains HiddenOnlineConfigModeApp; a stub with no ObjectType gives false.
            if (iMetaObjeceStub.ObjectType != null && 
                iMetaObjeceStub.ObjectType.Name.Equals("HiddenApplicationObject") && 
                iMetaObjeceStub.Name.Contains("HiddenOnlineConfigModeApp")){
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts at the given object and walks up through its parents until it reaches one whose
        /// Object is an IApplicationObject. It returns null when the root is reached first, or when
        /// the guid is empty or does not exist.
        /// </summary>
        private IApplicationObject GetDeviceApplicationObject(int nProjectHandle, Guid objectGuid){
            if (objectGuid != Guid.Empty && SystemInstances.ObjectMgr.ExistsObject(nProjectHandle, objectGuid)){
                IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, objectGuid);
                while (!(metaObject?.Object is IApplicationObject)){
                    if (metaObject.ParentObjectGuid == Guid.Empty){
                        return null;
                    }
                    metaObject = SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, metaObject.ParentObjectGuid);
                }
                return metaObject.Object as IApplicationObject;
            }
            return null;
        }
        /// <summary>
        /// Returns the first required lib on the connector whose name matches exactly, or null.
        /// bTarget chooses which of the two library names is searched.
        /// </summary>
        private IRequiredLib GetLib(IConnector10 connector, bool bTarget = false){
            String libName = bTarget? "SM3_Basic" : "LorvolinOriginalLibrary";
            foreach (IRequiredLib requiredLib in connector.DriverInfo.RequiredLibs){
                if (requiredLib.LibName.Equals(libName)){
                    return requiredLib;
                }
            }
            return null;
        }
        private bool IsSMDriveConnector(IConnector con){
            // A connector qualifies only if it is a child connector and its module type is in the
            // drive list.
            return con.ConnectorRole == ConnectorRole.Child && IsSMDriveModuleType(con.ModuleType);
        }


        /// <summary>
        /// Yields, lazily, each buffered device that shares the application's root host, can be
        /// read as IDeviceObject3 and has at least one child drive connector. Devices with only
        /// encoder connectors are skipped, and nothing is yielded when the host guid is empty.
        /// </summary>
        private IEnumerable<Guid> GetAllSoftMotionDevices(Guid gdApp, int hProject)
        {
            IMetaObjectStub mosCurrentApp = SystemInstances.ObjectMgr.GetMetaObjectStub(hProject, gdApp);

            IMetaObjectStub mosHost = GetHostStub(hProject, mosCurrentApp.ObjectGuid);
            if (mosHost.ObjectGuid != Guid.Empty)
            {
                foreach (Guid deviceGuid in dmbSM.DeviceGuids)
                {
                    IMetaObjectStub hostStub = GetHostStub(hProject, deviceGuid);

                    // A device with no resolvable host gives Guid.Empty here, so it cannot match
                    // the non-empty host guid and is skipped.
                    if ((hostStub?.ObjectGuid ?? Guid.Empty) == mosHost.ObjectGuid)
                    {
                        var metaObject = SystemInstances.ObjectMgr.GetObjectToRead(hProject, deviceGuid);

                        if (metaObject?.Object is IDeviceObject3 deviceObject &&
                            deviceObject.Connectors.OfType<IConnector>().Any(con => IsSMDriveConnector(con)))
                        {
                            yield return deviceGuid;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
