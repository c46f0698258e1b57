/*
 * Static helpers that build and edit objects in an IEC 61131-3 programming project through the
 * platform's component manager and object manager. Devices, folders, global variable lists,
 * programs, tasks and traces are made by factories or CreateInstance and added with AddObject.
 * Device connector parameters are changed by opening the object with GetObjectToModify, writing
 * host parameters and committing with SetObject, usually inside a finally block. The remaining
 * helpers check rename rights, identifiers, online state and device versions, and convert between
 * IEC literal text and numbers or time units. AddNewDevice sets GMObjectsHelper.DeviceType and
 * CreateDefaultTask reads it to choose the interrupt or cyclic motion task, so the device must be
 * added first.
 */
using _3S.ElreVia.ActionObject;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.AutoDeclare;
using _3S.ElreVia.CFCEditor;
using _3S.ElreVia.CFCObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.GVLObject;
using _3S.ElreVia.ImplementationObject;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.MethodObject;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.NWLObject;
using _3S.ElreVia.POUEditor;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.PropertyObject;
using _3S.ElreVia.STObject;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.TraceObject;
using _3S.ElreVia.TransitionObject;
using _3S.ElreVia.VarDeclObject;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// 共通メソッドバインド
    /// </summary>
    public static class GMCommonUtil
    {
        #region property
        /// <summary>
        /// Set to true only while UpdateRTEXMotionTaskInterval commits the motion task through
        /// SetObject, then set back to false. Handlers that run synchronously inside that SetObject
        /// call see true. At other times the flag holds whatever the last caller assigned, since
        /// the setter is public.
        /// </summary>
        public static bool BModify { get; set; }
        #endregion

        #region Enum
        /// <summary>
        /// parameter page update enum
        /// </summary>
        public enum ResultOperationGridItem
        {
            /// <summary>
            /// default value
            /// </summary>
            DefaultValue = 0,

            /// <summary>
            /////Parameter input by input assist
            ///OK press or enter press
            ///process continue
            /// </summary>
            OK_InputAssistant = 1,

            /// <summary>
            /// auto declare executing
            /// </summary>
            OK_AutoDeclare = 2,

            /// <summary>
            /// cancel also esape key control execure
            /// </summary>
            Cancel = 4,

            /// <summary>
            /// exception throw
            /// </summary>
            ExceptionValue = 8,

            /// <summary>
            /// input data convert to long from input direct
            /// </summary>
            InputDirect = 16,

            /// <summary>
            /// cancel or exception
            /// </summary>
            CancelOrExceptionValue = 12,

            /// <summary>
            /// ok or Input direct
            /// </summary>
            OK_InputAssistantOrInputDirect = 17,

            /// <summary>
            /// OK_InputAssistant or OK_AutoDeclare
            /// </summary>
            OK_InputAssistantOrOK_AutoDeclare = OK_InputAssistant | OK_AutoDeclare,

            /// <summary>
            /// Alias with the same value, 1, as OK_InputAssistant, so the two compare equal. The
            /// combined members follow the same bit layout: CancelOrExceptionValue 12 is Cancel 4 |
            /// ExceptionValue 8, and OK_InputAssistantOrInputDirect 17 is 1 | 16. A test such as
            /// (result &amp; CancelOrExceptionValue) != 0 therefore catches either case.
            /// AutoDeclare returns the combined value 12 directly when the service gives no result.
            /// </summary>
            OK = OK_InputAssistant,

            /// <summary>
            /// Alias for OK_AutoDeclare, value 2, which AutoDeclare returns after the auto declare
            /// service has produced a declaration.
            /// </summary>
            Yes = OK_AutoDeclare,
        }
        #endregion

        #region public method
        /// <summary>
        /// Creates a device object with the device object factory, adds it under parent in the
        /// project and then notifies the factory. Returns true with the new GUID in objectGuid. On
        /// an exception it reports a non-empty message through the message service and returns
        /// false. objectGuid can already hold the added GUID if ObjectCreated was the call that
        /// threw.
        /// </summary>
        public static bool AddNewDevice(int projectHandle, Guid parent, IDeviceIdentification deviceId, string deviceName, out Guid objectGuid)
        {
            // Assigned before the try so the out parameter has a value when the factory itself
            // throws.
            objectGuid = Guid.Empty;
            try
            {
                IObjectFactory factory = ComponentManager.Singleton.CreateInstance<IObjectFactory>(GMProgrammerGuidDefine.GUIDDEVICEOBJECTFACTORY);
                IObject deviceObject;
                // A module identification is created from four strings ending in its module id.
                // Other devices get seven strings: type, id and version, then an empty slot, "0",
                // the project handle and the parent GUID as text. Only this second branch updates
                // GMObjectsHelper.DeviceType.
                if (deviceId is IModuleIdentification)
                {
                    deviceObject = factory.Create(new string[] { deviceId.Type.ToString(), deviceId.Id, deviceId.Version, ((IModuleIdentification)deviceId).ModuleId });
                }
                else
                {
                    deviceObject = factory.Create(new string[] { deviceId.Type.ToString(), deviceId.Id, deviceId.Version, string.Empty, "0", projectHandle.ToString(), parent.ToString() });

                    // Maps the listed device ids to the shared GMObjectsHelper.DeviceType,
                    // comparing them case-insensitively. An id not listed leaves the value from an
                    // earlier call unchanged. CreateDefaultTask reads this value for the TASK1ONLY
                    // and ALLTASK kinds.
                    if ("16A9 0002".Equals(deviceId.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        GMObjectsHelper.DeviceType = SpecifiedDeviceType.ECAT;
                    }
                    else if ("16A9 0001".Equals(deviceId.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        GMObjectsHelper.DeviceType = SpecifiedDeviceType.RTEX;
                    }
                    else if ("16A9 0006".Equals(deviceId.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        GMObjectsHelper.DeviceType = SpecifiedDeviceType.ECAT08;
                    }
                    else if ("16A9 0007".Equals(deviceId.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        GMObjectsHelper.DeviceType = SpecifiedDeviceType.ECAT32;
                    }
                    else if ("16A9 0008".Equals(deviceId.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        GMObjectsHelper.DeviceType = SpecifiedDeviceType.ECAT64;
                    }
                }

                // A fresh GUID is proposed for the new object; callers receive the GUID that
                // AddObject returns.
                objectGuid = SystemInstances.ObjectMgr.AddObject(projectHandle, parent, Guid.NewGuid(), deviceObject, deviceName);

                // The factory is notified after AddObject, so it receives the GUID of an object
                // that already exists in the project.
                factory.ObjectCreated(projectHandle, objectGuid);
            }
            catch (Exception ex)
            {
                // An exception with an empty message is not shown, but the method still returns
                // false.
                if (!string.Empty.Equals(ex.Message))
                {
                    SystemInstances.Engine.MessageService.Error(ex.Message);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// create GVL object method
        /// </summary>
        /// <param name="project">IProject</param>
        /// <param name="strGVLName">create object name</param>
        /// <param name="objectGuid">return value object guid</param>
        /// <param name="textVarDeclText">set variavle declatation text</param>
        /// <returns>TURE_OR_FALSE</returns>
        public static bool CreateGVLObject(IProject project, string strGVLName, out Guid objectGuid, string textVarDeclText = "VAR_GLOBAL\nEND_VAR;")
        {
            // Set first so objectGuid stays Guid.Empty when CreateInstance or AddObject throws and
            // false is returned.
            objectGuid = Guid.Empty;
            try
            {
                IGVLObject newGVLObject = ComponentManager.Singleton.CreateInstance<IGVLObject>(GMProgrammerGuidDefine.GUIDGVLOBJECT);

                // The declaration text goes through string.Format with strGVLName as {0}. The
                // default text has no placeholder and is stored unchanged, while a custom text
                // such as "VAR_GLOBAL {0}" receives the name. A literal brace in a custom text
                // must be doubled; otherwise Format throws and the method returns false. If the
                // interface is not a text declaration object, no text is set.
                if (newGVLObject.Interface is ITextVarDeclObject)
                {
                    ((ITextVarDeclObject)newGVLObject.Interface).TextDocument.Text = string.Format(textVarDeclText, strGVLName);
                }

                // The GVL is placed directly under the project's active application with a freshly
                // generated GUID.
                objectGuid = SystemInstances.ObjectMgr.AddObject(
                        project.Handle,
                        project.ActiveApplication,
                        Guid.NewGuid(),
                        newGVLObject,
                        strGVLName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// create POU object method
        /// </summary>
        /// <param name="project">IProject</param>
        /// <param name="implementation">program implementation text</param>
        /// <param name="prgName">create object name</param>
        /// <param name="objectGuid">return value object guid</param>
        /// <param name="textVarDeclText">set variable declatation text</param>
        /// <param name="implementationText">set editor text</param>
        /// <returns>TURE_OR_FALSE</returns>
        public static bool CreatePOUObject(IProject project, IImplementationObject implementation, string prgName, out Guid objectGuid, string textVarDeclText = "PROGRAM {0}\nVAR\nEND_VAR", string implementationText = "")
        {
            // Set first so a failed creation returns false with objectGuid still Guid.Empty.
            objectGuid = Guid.Empty;
            try
            {
                IPOUObject newPouObject = ComponentManager.Singleton.CreateInstance<IPOUObject>(GMProgrammerGuidDefine.GUIDPOUOBJECT);

                // With the default declaration text and prgName "Main", the header becomes
                // "PROGRAM Main" followed by an empty VAR block.
                if (newPouObject.Interface is ITextVarDeclObject)
                {
                    ((ITextVarDeclObject)newPouObject.Interface).TextDocument.Text = string.Format(textVarDeclText, prgName);
                }

                // The caller's implementation is attached before its text is written, so the check
                // below tests the object just assigned. Only a structured text implementation
                // receives implementationText, formatted with prgName as {0}. The default empty
                // text leaves the body empty.
                newPouObject.Implementation = implementation;
                if (newPouObject.Implementation is ISTImplementationObject)
                {
                    ((ISTImplementationObject)newPouObject.Implementation).TextDocument.Text = string.Format(implementationText, prgName);
                }

                // Like the GVL, the program is added directly under the active application.
                objectGuid = SystemInstances.ObjectMgr.AddObject(
                    project.Handle,
                    project.ActiveApplication,
                    Guid.NewGuid(),
                    newPouObject,
                    prgName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// create folder in projectview
        /// </summary>
        /// <param name="projectHandle">int handle id</param>
        /// <param name="parentGuid">Target parent guid</param>
        /// <param name="strFolderName">folder name</param>
        /// <param name="objectGuid">return value objectguid</param>
        /// <returns>TURE_OR_FALSE</returns>
        public static bool CreateFolder(int projectHandle, Guid parentGuid, string strFolderName, out Guid objectGuid)
        {
            // A new GUID is reserved before the search. It is replaced by an existing folder's
            // GUID when a match is found, and by Guid.Empty when an exception occurs.
            objectGuid = Guid.NewGuid();
            try
            {
                IStructuredView structureView = SystemInstances.ObjectMgr.GetStructuredView(projectHandle, GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);

                // Only direct children of parentGuid are searched. A child matches when its name
                // equals strFolderName exactly, with case, and it is a folder, so an object of the
                // same name that is not a folder does not stop a new folder from being made.
                // Reusing a match lets AddSystemGroupToApplication call this repeatedly for
                // "SystemVar" and get the same folder back.
                foreach (ISVNode sv in structureView.GetNode(parentGuid).Children)
                {
                    if (sv.Name.Equals(strFolderName) && sv.IsFolder)
                    {
                        objectGuid = sv.ObjectGuid;
                        return true;
                    }
                }

                // When the factory or the created folder object is null, nothing is added and true
                // is returned with the reserved GUID. AddSystemGroupToApplication then finds no
                // node for that GUID and returns false.
                IObjectFactory factory = ComponentManager.Singleton.CreateInstance<IObjectFactory>(GMProgrammerGuidDefine.GUIDFOLDEROBJECTFACTORY);
                if (factory != null)
                {
                    IFolderObject folderObject = factory.Create() as IFolderObject;
                    if (folderObject != null)
                    {
                        factory.ObjectCreated(projectHandle, objectGuid);
                        // The structured view is fetched again before the folder is appended under
                        // the node for parentGuid.
                        structureView = SystemInstances.ObjectMgr.GetStructuredView(projectHandle, GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);
                        ISVNode parentNode = structureView.GetNode(parentGuid);
                        parentNode.AddObject(objectGuid, folderObject, strFolderName, -1);
                    }
                }
            }
            catch
            {
                objectGuid = Guid.Empty;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create Defalut Task
        /// </summary>
        /// <param name="projectHandle">project handle guid</param>
        /// <param name="taskConfigObjectGuid">target object guid item</param>
        /// <param name="taskDefault">create defalut task type</param>
        /// <param name="objectGuid">return value added objectGuid</param>
        /// <returns></returns>
        public static bool CreateDefaultTask(int projectHandle, Guid taskConfigObjectGuid, GMProgrammerDefine.TaskDefault taskDefault, out Guid objectGuid)
        {
            // The return value shows only that the kind was known and that nothing threw here.
            // CreateTask reports its own failure by returning false with objectGuid set to
            // Guid.Empty, so a caller can detect that case from objectGuid.
            try
            {
                switch (taskDefault)
                {
                    // Motion task for the RTEX kind: priority 3, interrupt kind with external
                    // event "Cyclic_Interrupt", calling MC_PRG. The interval and unit are passed
                    // empty because CreateTask sets them only for cyclic tasks.
                    case GMProgrammerDefine.TaskDefault.Motion_RTEX:
                        CreateTask(projectHandle, taskConfigObjectGuid, 3, KindOfTask.Interrupt, string.Empty, string.Empty, "Cyclic_Interrupt", new string[] { "MC_PRG" }, "MotionTask", out objectGuid);
                        break;
                    // Cyclic motion task with priority 3 and interval "t#1ms" in unit "ms",
                    // calling MC_PRG. The external event argument is left empty because CreateTask
                    // reads it only for interrupt tasks.
                    case GMProgrammerDefine.TaskDefault.Motion_ECAT:
                        CreateTask(projectHandle, taskConfigObjectGuid, 3, KindOfTask.Cyclic, "t#1ms", "ms", string.Empty, new string[] { "MC_PRG" }, "MotionTask", out objectGuid);
                        break;
                    // User task with priority 7, cyclic with interval "4000" in µs. The empty POU
                    // array adds no call entries.
                    case GMProgrammerDefine.TaskDefault.User:
                        CreateTask(projectHandle, taskConfigObjectGuid, 7, KindOfTask.Cyclic, "4000", "µs", string.Empty, new string[] { }, "UserTask01", out objectGuid);
                        break;
                    // When GMObjectsHelper.DeviceType is RTEX, the motion task is the interrupt
                    // kind. Any other value, including one that AddNewDevice never set, gives the
                    // cyclic kind. objectGuid receives the motion task's GUID; the user task's
                    // GUID from ALLTASK is discarded.
                    case GMProgrammerDefine.TaskDefault.TASK1ONLY:
                    case GMProgrammerDefine.TaskDefault.ALLTASK:
                        // The motion task of the controller's bus; all tasks add the user task.
                        CreateDefaultTask(projectHandle, taskConfigObjectGuid, GMObjectsHelper.DeviceType == SpecifiedDeviceType.RTEX
                            ? GMProgrammerDefine.TaskDefault.Motion_RTEX : GMProgrammerDefine.TaskDefault.Motion_ECAT, out objectGuid);
                        if (taskDefault == GMProgrammerDefine.TaskDefault.ALLTASK)
                        {
                            CreateDefaultTask(projectHandle, taskConfigObjectGuid, GMProgrammerDefine.TaskDefault.User, out Guid _);
                        }
                        break;
                    // An unknown kind creates nothing and returns false with an empty GUID.
                    default:
                        objectGuid = Guid.Empty;
                        return false;
                }
            }
            catch
            {
                // Covers exceptions thrown here or inside the recursive calls that escaped
                // CreateTask.
                objectGuid = Guid.Empty;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create Trace Object
        /// </summary>
        /// <param name="project">IProject</param>
        /// <param name="strTraceName">New Trace Name</param>
        /// <param name="objectGuid">return value added objectGuid</param>
        /// <returns></returns>
        public static bool CreateTraceObject(IProject project, string strTraceName, out Guid objectGuid)
        {
            // Adds a trace object from CreateInstance under the active application. Returns false
            // with Guid.Empty if CreateInstance or AddObject throws.
            try
            {
                ITraceObject newTraceObject = ComponentManager.Singleton.CreateInstance<ITraceObject>(GMProgrammerGuidDefine.GUIDTRACEOBJECT);

                objectGuid = SystemInstances.ObjectMgr.AddObject(
                        project.Handle,
                        project.ActiveApplication,
                        Guid.NewGuid(),
                        newTraceObject,
                        strTraceName);
            }
            catch
            {
                objectGuid = Guid.Empty;
                return false;
            }

            return true;
        }

        /// <summary>
        /// set ethernet parameter
        /// </summary>
        /// <param name="projectHandle">target projecthandle</param>
        /// <param name="deviceObjectGuid">deviceItem</param>
        /// <param name="targetObjectName">target added object "Master_Ethernet" or "Ethernet"</param>
        /// <param name="interfaceName">Interface name</param>
        /// <param name="iPAddress">IP address</param>
        /// <param name="subnetMask">subnetMask</param>
        /// <param name="gateWayAddress">ip gateway address</param>
        public static bool SetEthernetParameter(int projectHandle, Guid deviceObjectGuid, string targetObjectName, string interfaceName, IPAddress iPAddress, IPAddress subnetMask, IPAddress gateWayAddress)
        {
            Guid[] collection;
            // Only the device's direct children are examined; objects nested deeper are not
            // visited. A child is edited when its name equals targetObjectName exactly, its object
            // is a device and its identification matches below.
            collection = SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, deviceObjectGuid).SubObjectGuids;
            foreach (var item in collection)
            {
                IMetaObject obj = SystemInstances.ObjectMgr.GetObjectToRead(projectHandle, item);
                if (obj.Name == targetObjectName && typeof(IDeviceObject).IsAssignableFrom(obj.Object.GetType()))
                {
                    IDeviceObject device = obj.Object as IDeviceObject;
                    // Id, type and version must all match as written. Another device with the same
                    // name is skipped without any change, and the method still returns true.
                    if (device.DeviceIdentification.Id == "0000 0002" && device.DeviceIdentification.Type == (ushort)110 && device.DeviceIdentification.Version == "4.2.0.0")
                    {
                        IMetaObject target = null;
                        try
                        {
                            // The child is opened for modification before its connectors are
                            // written. The finally block commits it through SetObject whether the
                            // writes succeeded or threw, so values written before an exception are
                            // saved as well.
                            target = SystemInstances.ObjectMgr.GetObjectToModify(projectHandle, item);
                            foreach (IConnector10 con in ((IDeviceObject)target.Object).Connectors)
                            {
                                if (con.HostParameterSet.Contains((uint)0) == true)
                                {
                                    IParameter parameter = con.HostParameterSet.GetParameter((uint)0);
                                    parameter.Value = IPAddresByteToStringFormat(iPAddress.GetAddressBytes());
                                }

                                if (con.HostParameterSet.Contains((uint)1) == true)
                                {
                                    IParameter parameter = con.HostParameterSet.GetParameter((uint)1);
                                    parameter.Value = IPAddresByteToStringFormat(subnetMask.GetAddressBytes());
                                }

                                if (con.HostParameterSet.Contains((uint)2) == true)
                                {
                                    IParameter parameter = con.HostParameterSet.GetParameter((uint)2);
                                    parameter.Value = IPAddresByteToStringFormat(gateWayAddress.GetAddressBytes());
                                }

                                // Parameter 10 gets the interface name in single quotes and
                                // parameter 12 the same name in double quotes; for example, eth0
                                // becomes 'eth0' for id 10.
                                if (con.HostParameterSet.Contains((uint)10) == true)
                                {
                                    IParameter parameter = con.HostParameterSet.GetParameter((uint)10);
                                    parameter.Value = "'" + interfaceName + "'";
                                }

                                if (con.HostParameterSet.Contains((uint)12) == true)
                                {
                                    IParameter parameter = con.HostParameterSet.GetParameter((uint)12);
                                    parameter.Value = "\"" + interfaceName + "\"";
                                }
                            }
                        }
                        catch
                        {
                            // The finally block still commits the modified object before the
                            // method returns false, and the remaining children are not processed.
                            return false;
                        }
                        finally
                        {
                            if (target != null && target.IsToModify == true)
                            {
                                SystemInstances.ObjectMgr.SetObject(target, true);
                            }
                        }
                    }
                }
            }

            // Also true when no child matched, so true does not prove that any parameter was
            // written.
            return true;
        }

        /// <summary>
        /// Lan port network setting
        /// </summary>
        public static void LanPortNetworkSettings(SpecifiedObject lanPort, string value, long parametarID)
        {
            // The lan port object is read first. The finally block commits only when it was later
            // opened for modification, so an address that does not change leaves the object
            // unchanged.
            IMetaObject meta = GMObjectsHelper.GetMetaObject(lanPort);
            try
            {
                IPAddress type;
                // A value that does not parse as an IP address is ignored and nothing is changed.
                if (IPAddress.TryParse(value, out type))
                {
                    // The parameter is looked up on the first connector whose module type is 111.
                    // A null result, either from a null meta object or from no such connector,
                    // ends the method without changes.
                    IParameter parameter = GetParameter(meta, 111, parametarID);
                    if (parameter != null)
                    {
                        IPAddress.TryParse(parameter.Value.Trim(new char[]
                        {
                            '[',
                            ']'
                        }).Replace(",", ".").Replace(" ", string.Empty), out IPAddress kind);
                        // If the stored text does not parse, kind stays null and nothing is
                        // written. An equal address is also skipped, so the object is modified
                        // only when the address actually differs.
                        if (kind != null && !kind.Equals(type))
                        {
                            // Writes must go to the modifiable copy, so the parameter is looked up
                            // again on it instead of reusing the one from the read object.
                            meta = SystemInstances.ObjectMgr.GetObjectToModify(meta);
                            parameter = GetParameter(meta, 111, parametarID);
                            if (parameter != null)
                            {
                                parameter.Value = IPAddresByteToStringFormat(type.GetAddressBytes());
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Exceptions from the steps above are swallowed, but an object already opened for
                // modification is still committed.
                if (meta != null && meta.IsToModify)
                {
                    SystemInstances.ObjectMgr.SetObject(meta, true);
                }
            }
        }

        /// <summary>
        /// get task meta object counter
        /// </summary>
        /// <param name="metaObject">イメタオブジェクト</param>
        /// <param name="moduleType">cast ConnectorInfo module type upper 4bit + AXIS_CTRL1</param>
        /// <param name="parametarID">cast parameterId</param>
        /// <returns></returns>
        public static IParameter GetParameter(IMetaObject metaObject, int moduleType, long parametarID)
        {
            // Returns the parameter from the first connector whose ModuleType equals moduleType.
            // Later connectors of the same type are not searched even when the first one lacks
            // parametarID. A null meta object or an object that is not a device gives null.
            if (metaObject is null == false && typeof(IDeviceObject).IsAssignableFrom(metaObject.Object.GetType()) == true)
            {
                IDeviceObject device = metaObject.Object as IDeviceObject;
                IConnectorCollection connectors = device.Connectors;
                foreach (IConnector item in connectors)
                {
                    if (item.ModuleType == moduleType)
                    {
                        IParameter parameter = item.HostParameterSet.GetParameter(parametarID);
                        return parameter;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// DEO-4627 set PD controll type auto
        /// </summary>
        /// <param name="subGuid"></param>
        /// <param name="nProjectHandle"></param>
        /// <param name="moduleType"></param>
        /// <param name="parametarID"></param>
        /// <param name="newValue"></param>
        public static void SetParameterVal(Guid[] subGuid, int nProjectHandle, int moduleType, long parametarID, string newValue)
        {
            // Depth-first walk. Each GUID is opened for modification. Where the parameter exists,
            // it is set and committed, and that object's children are not visited. Otherwise the
            // walk descends into the children with the same module type, id and value.
            foreach (Guid guid in subGuid)
            {
                IMetaObject metaObject;
                // Objects are opened for modification even when no parameter is found; SetObject
                // is called only in the branch that writes a value.
                metaObject = SystemInstances.ObjectMgr.GetObjectToModify(nProjectHandle, guid);
                IParameter parameter = GetParameter(metaObject, moduleType, parametarID);
                if (parameter != null)
                {
                    parameter.Value = newValue;
                    SystemInstances.ObjectMgr.SetObject(metaObject, true);
                }
                else if (metaObject.SubObjectGuids.Length > 0)
                {
                    // The recursion uses the project handle stored on the meta object rather than
                    // nProjectHandle.
                    SetParameterVal(metaObject.SubObjectGuids, metaObject.ProjectHandle, moduleType, parametarID, newValue);
                }
            }
        }

        /// <summary>
        /// create task method
        /// </summary>
        /// <param name="projectHandle">project handle</param>
        /// <param name="taskConfigObjectGuid">add task parent guid parameter</param>
        /// <param name="priority">priority value</param>
        /// <param name="kindOf">Task Define</param>
        /// <param name="interval">interval time</param>
        /// <param name="intervalUnit">interval unit</param>
        /// <param name="externalEvent">interrupt event value</param>
        /// <param name="pous">taskitem pous parameter data</param>
        /// <param name="taskName">add new task item name</param>
        /// <param name="objectGuid">return value new added objectGuid</param>
        /// <returns></returns>
        public static bool CreateTask(int projectHandle, Guid taskConfigObjectGuid,
            int priority, KindOfTask kindOf, string interval, string intervalUnit, string externalEvent,
            string[] pous, string taskName, out Guid objectGuid)
        {
            // Set first so every failure path returns false with Guid.Empty.
            objectGuid = Guid.Empty;
            try
            {
                ITaskObject taskObject = ComponentManager.Singleton.CreateInstance<ITaskObject>(GMProgrammerGuidDefine.GUIDTASKOBJECT);

                taskObject.KindOf = kindOf;
                // The priority is stored as text, for example 3 becomes "3".
                taskObject.Priority = priority.ToString();

                // Only the fields for the chosen kind are set: the external event for interrupt
                // tasks, interval and unit for cyclic tasks. Other kinds receive neither.
                switch (kindOf)
                {
                    case KindOfTask.Interrupt:
                        taskObject.ExternalEvent = externalEvent;
                        break;
                    case KindOfTask.Cyclic:
                        taskObject.Interval = interval;
                        taskObject.IntervalUnit = intervalUnit;
                        break;
                }

                // Each name in pous becomes a POU call entry, in array order. An empty array gives
                // a task with no calls; a null array throws and the method returns false.
                foreach (string item in pous)
                {
                    taskObject.POUs.Add(taskObject.CreatePOU(item));
                }

                // The task is added under taskConfigObjectGuid, which is the task configuration
                // passed by CreateDefaultTask.
                objectGuid = SystemInstances.ObjectMgr.AddObject(
                        projectHandle,
                        taskConfigObjectGuid,
                        Guid.NewGuid(),
                        taskObject,
                        taskName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// メタオブジェクトのBool変数Object名称変更属性取得
        /// </summary>
        /// <param name="meta">メタオブジェクト</param>
        /// <returns>ture名称変更可能 falseはネーム変更不可</returns>
        public static bool CheckCanReNameObject(IMetaObject meta)
        {
            try
            {
                // A null meta object cannot be renamed.
                if (meta is null) return false;

                // When the object does not allow renaming, only a device that matches
                // DeviceIdentifire.EtherCAT_ServoMotor_Drive is still allowed; every other object
                // returns false.
                if (meta.Object.CanRename == false)
                {
                    if (typeof(IDeviceObject).IsAssignableFrom(meta.Object.GetType()) == true)
                    {
                        if (GMObjectsHelper.CheckDeviceIdentification(meta, DeviceIdentifire.EtherCAT_ServoMotor_Drive) == true)
                        {
                            return true;
                        }
                    }

                    return false;
                }
                else
                {
                    // デバイスがシュミレーションDvならばネーム変更はしない
                    if (GMObjectsHelper.CheckDeviceIdentification(meta, DeviceIdentifire.SIMULATION_DEVICE) == true)
                    {
                        return false;
                    }

                    // In the renamable branch, a task can be renamed only when IsParentNode
                    // reports the user folder. A folder can be renamed unless CheckDefaultFolder
                    // marks it as a default folder. An application can be renamed unless
                    // CheckDefaultObject marks it.
                    if (typeof(ITaskObject).IsAssignableFrom(meta.Object.GetType()) == true)
                    {
                        return GMObjectsHelper.IsParentNode(meta, SpecifiedObject.UserFolder);
                    }
                    else if (typeof(ITaskPOUCallObject).IsAssignableFrom(meta.Object.GetType()) == true)
                    {
                        //MC_PRGではない
                        return GMObjectsHelper.IsParentNode(GMObjectsHelper.GetParent(meta), SpecifiedObject.SystemFolder) == false;
                    }
                    else if (typeof(IFolderObject).IsAssignableFrom(meta.Object.GetType()) == true)
                    {
                        return GMObjectsHelper.CheckDefaultFolder(meta) == false;
                    }
                    else if (typeof(IApplicationObject).IsAssignableFrom(meta.Object.GetType()) == true)
                    {
                        return GMObjectsHelper.CheckDefaultObject(meta) == false;
                    }
                    else if (typeof(IDeviceObject).IsAssignableFrom(meta.Object.GetType()) == true)
                    {
                        // For devices, a match with any of the five identifications below, or with
                        // DeviceIdentifire.RTEX_DEVICE, blocks renaming.
                        IDeviceObject obj = meta.Object as IDeviceObject;

                        // DEO-9572デバイス分類がイーサキャットカプラの場合、Axisオブジェクト名変更を不可に
                        IDeviceIdentification ecatcoupla = new GMObjectsHelper.DeviceIdentification(120, "0000 1016", "3.5.15.20", null);
                        IDeviceIdentification ecatcoupla2 = new GMObjectsHelper.DeviceIdentification(120, "16A9 1016", "3.5.15.20", null);

                        IDeviceIdentification ecatmotordrv = new GMObjectsHelper.DeviceIdentification(100, "0000 100B", "3.5.15.20", null);
                        IDeviceIdentification ecatmotordrv2 = new GMObjectsHelper.DeviceIdentification(100, "16A9 100B", "3.5.15.20", null);

                        IDeviceIdentification ecatmaster = new GMObjectsHelper.DeviceIdentification(88, "0000 0003", "3.5.15.0", null);

                        if (GMObjectsHelper.CheckDeviceIdentification(meta, ecatcoupla) ||
                            GMObjectsHelper.CheckDeviceIdentification(meta, ecatcoupla2) ||
                            GMObjectsHelper.CheckDeviceIdentification(meta, ecatmotordrv) ||
                            GMObjectsHelper.CheckDeviceIdentification(meta, ecatmotordrv2) ||
                            GMObjectsHelper.CheckDeviceIdentification(meta, ecatmaster))
                        {
                            return false;
                        }

                        // DEO-9767 RTEXマスタの場合、Axisオブジェクト名変更を不可に
                        if (GMObjectsHelper.CheckDeviceIdentification(meta, DeviceIdentifire.RTEX_DEVICE))
                        {
                            return false;
                        }

                        // A device not blocked above can be renamed unless it is one of the
                        // default objects.
                        return GMObjectsHelper.CheckDefaultObject(meta) == false;
                    }
                }
            }
            catch
            {
                // Every exception from the checks is replaced by a plain Exception with a fixed
                // message, so callers see that message rather than the original cause.
                throw new Exception("CheckCanReNameObject Exception");
            }

            // Reached only for renamable objects whose type matches none of the branches above, so
            // CanRename is true here.
            return meta.Object.CanRename;
        }

        /// <summary>
        /// 変数名チェック
        /// </summary>
        /// <param name="stText">チェック対象文字列</param>
        /// <param name="bIncludeComments">コメントがに含まれるかどうか</param>
        /// <param name="bIncludeEndOfLines">EndOfLinesが含まれるかどうか</param>
        /// <param name="bIncludePragmas">Pragmasが含まれるかどうか</param>
        /// <param name="bIncludeWhitespaces">Whitespacesが含まれるかどうか</param>
        /// <returns>true : チェックOK false : チェックNG</returns>
        public static bool IsValidIdentifier(string stText, bool bIncludeComments, bool bIncludeEndOfLines, bool bIncludePragmas, bool bIncludeWhitespaces)
        {
            // Null, empty or whitespace-only text is rejected before a scanner is created.
            if (!string.IsNullOrWhiteSpace(stText))
            {
                IScanner scanner = SystemInstances.LanguageModelMgr.CreateScanner(stText, bIncludeComments, bIncludeEndOfLines, bIncludePragmas, bIncludeWhitespaces);
                IToken token;
                // The text is valid when Match for an identifier token returns a count above zero;
                // the token itself is not used.
                return scanner.Match(TokenType.Ltx_identifier, true, out token) > 0;
            }

            return false;
        }

        /// <summary>
        /// alt copy text remove
        /// </summary>
        /// <param name="targetString"></param>
        /// <returns></returns>
        public static string RemoveAccessKey(string targetString)
        {
            // Cuts the text at the first "(". For example, "Open(O)" gives "Open" and "Save As
            // (A)" gives "Save As " with its trailing space. Text without "(" is returned
            // unchanged, and null input throws.
            int idx = targetString.IndexOf("(");
            if (idx == -1)
            {
                return targetString;
            }
            return targetString.Substring(0, idx);
        }

        /// <summary>
        /// IEC61131-3 文字型をコードシスに準拠した文字列に変更する
        /// </summary>
        /// <param name="iecTime">IEC Time</param>
        /// <param name="time">文字格納</param>
        /// <param name="unit">単位格納</param>
        /// <returns></returns>
        public static bool IECTimeToTimeUnit(string iecTime, out string time, out string unit)
        {
            time = string.Empty;
            unit = string.Empty;
            // Null or empty input returns false with both outputs empty.
            if (string.IsNullOrEmpty(iecTime)==true)
            {
                return false;
            }

            // Lowercasing lets "T#5MS" and "t#5ms" be read the same way.
            string buff = iecTime.Trim().ToLower();

            // Any value not ending in "ms" is taken as microseconds, including a bare "4000" or
            // "t#5us".
            if (buff.EndsWith("ms") == true)
            {
                unit = "ms";
            }
            else
            {
                unit = "µs";
            }

            // The prefix and the unit text are removed wherever they appear. "T#1ms" gives "1" and
            // "ms", and "4000" gives "4000" and "µs". "t#5us" gives "5us", because only the "µs"
            // spelling is removed.
            time = buff.Replace("t#", string.Empty).Replace(unit, string.Empty);

            return true;
        }

        /// <summary>
        /// 単位時間、文字列をIEC61131-3 文字型に準拠した文字列に変更する
        /// </summary>
        /// <param name="time">時間値</param>
        /// <param name="unit">単位値</param>
        /// <returns>IEC61131-3 準拠の文字列</returns>
        public static string TimeUnitToIECTime(string time, string unit)
        {
            string buff = string.Empty;
            // An empty or null time or unit returns an empty string.
            if (string.IsNullOrEmpty(time) == true || string.IsNullOrEmpty(unit) == true)
            {
                return buff;
            }

            // For microseconds the result is the bare number without a prefix; "4000" and "4000µs"
            // both give "4000", the same form the user task interval uses in CreateDefaultTask.
            if (unit.Equals("µs") == true)
            {
                buff = time.Replace("µs", string.Empty);
            }

            // Milliseconds get the uppercase "T#" prefix, plus "ms" when it is missing, so "1" and
            // "1ms" both give "T#1ms".
            if (unit.Equals("ms") == true)
            {
                if (time.EndsWith("ms") == true)
                {
                    buff = "t#".ToUpper() + time;
                }
                else
                {
                    buff = "t#".ToUpper() + time + "ms";
                }
            }

            // A unit other than "µs" or "ms" leaves the result empty.
            return buff;
        }

        /// <summary>
        /// IEC Byte to Int
        /// </summary>
        /// <param name="iecByte">string iec class byte</param>
        /// <param name="iValue">返した解析値</param>
        /// <returns>true:OK false ex</returns>
        public static bool IECByteToInt(string iecByte, out int iValue)
        {
            iValue = 0;
            if (string.IsNullOrEmpty(iecByte) == true)
            {
                return false;
            }

            // A leading "2#" means base 2, for example "2#00101" gives 5; any other text is parsed
            // as decimal, for example "5" gives 5. Invalid digits or an out-of-range value make
            // Convert.ToInt32 throw to the caller, since nothing here catches it.
            string buff = iecByte;
            if (buff.StartsWith("2#"))
            {
                buff = buff.Replace("2#", string.Empty);
                iValue = Convert.ToInt32(buff, 2);
            }
            else
            {
                iValue = Convert.ToInt32(buff, 10);
            }

            return true;
        }

        /// <summary>
        /// Int to IEC CommunicationCycle
        /// </summary>
        /// <param name="iValue">communication cycle Int value</param>
        /// <param name="strCommunicationCycle">IEC Format communication cycle value</param>
        /// <returns>true else false</returns>
        public static bool IntToIECByte(int iValue, out string strCommunicationCycle)
        {
            strCommunicationCycle = "2#001";
            // Convert.ToString with base 2 gives the plain binary digits. A negative value gives
            // its 32-bit two's complement form, which PadLeft never shortens, so -1 gives "2#"
            // followed by 32 ones.
            string buff = Convert.ToString(iValue, 2);
            // Pads the binary digits into a five-digit field after the "2#" prefix; e.g. 5 gives
            // "101" and the result "2#00101", 1 gives "2#00001".
            strCommunicationCycle = "2#" + buff.PadLeft(5, '0');
            // Every input returns true.
            return true;
        }

        /// <summary>
        /// Text Box Select Text Helper
        /// </summary>
        /// <param name="textBox">TextBox selection target</param>
        public static void SelectTextbox(TextBox textBox)
        {
            // Activates the box, then selects from index 0 across its whole current text.
            textBox.Select();
            textBox.SelectionStart = 0;
            textBox.SelectionLength = textBox.Text.Length;
        }

        /// <summary>
        /// UnSelect Recursively search controls
        /// </summary>
        /// <param name="parentControl">target parent control</param>
        public static void UnSelectTextboxes(System.Windows.Forms.Control parentControl)
        {
            // Recursive walk: a control that is not a text box is searched for nested boxes. A
            // text box has its selection cleared, and its own child controls are not visited.
            foreach (var item in parentControl.Controls)
            {
                System.Windows.Forms.Control control = (System.Windows.Forms.Control)item;
                TextBox TextBox = control as TextBox;
                if (TextBox is null == true)
                {
                    UnSelectTextboxes(control);
                    continue;
                }

                UnSelectTextbox(TextBox);
            }
        }

        /// <summary>
        /// unselect textbox method
        /// </summary>
        /// <param name="textBox">textbox control</param>
        public static void UnSelectTextbox(TextBox textBox)
        {
            // Collapses the selection to position 0 without changing focus or the text.
            textBox.SelectionStart = 0;
            textBox.SelectionLength = 0;
        }

        /// <summary>
        /// 単一デバイス削除処理
        /// </summary>
        /// <param name="target">対象メタオブジェクト</param>
        public static void RemoveAllDevice(IMetaObject target)
        {
            // Removes the direct children of target from its project; target itself stays. The
            // child GUIDs are read into a local array once, before any removal.
            Guid[] subObjectGuids = target.SubObjectGuids;
            foreach (Guid guid in subObjectGuids)
            {
                // メタオブジェクトを削除する
                SystemInstances.ObjectMgr.RemoveObject(target.ProjectHandle, guid);
            }
        }

        /// <summary>
        /// パラメータのARを使用した登録処理
        /// </summary>
        /// <param name="projectHandle">経路選択対象のプロジェクトハンドル</param>
        /// <param name="signatureName">オートデクレアを利用して追加するシグネチャー名</param>
        /// <param name="type">シグネチャー名に応じた型 Lividaとか、Intとか指定</param>
        /// <param name="autoDeclareName">変更後のシグネチャー名</param>
        /// <param name="isCommittecFromEnter_In">trueはENTER全体入力 false:入力アシスト結果反映ここから指定されたパラメータ</param>
        public static ResultOperationGridItem AutoDeclare(int projectHandle, string signatureName, string type, GMProgrammerDefine.EditorImplementation implementation, out string autoDeclareName, bool isCommittecFromEnter_In = false)
        {
            // Possible results: InputDirect 16 or OK_InputAssistant 1 when no auto declare runs,
            // depending on isCommittecFromEnter_In; OK_AutoDeclare 2 after the service returned
            // declarations; CancelOrExceptionValue 12 otherwise.
            ResultOperationGridItem result = ResultOperationGridItem.DefaultValue;
            IAutoDeclare[] autoDeclare = null;

            // ② オートデクレアを利用する場合
            if (GMOptionsHelper.EnableAutoDeclare == false
                || (implementation == GMProgrammerDefine.EditorImplementation.ST) && GMOptionsHelper.EnableLegacyAutoDeclare == false)
            {
                // Auto declare is skipped when it is disabled in the options, or for ST editors
                // unless the legacy option is on. && binds tighter than ||, so the ST and legacy
                // tests are combined before the OR. The name is returned unchanged.
                autoDeclareName = signatureName;
                if (isCommittecFromEnter_In == true)
                {
                    result = ResultOperationGridItem.InputDirect;
                }
                else
                {
                    result = ResultOperationGridItem.OK_InputAssistant;
                }

                return result;
            }

            // ③ 新規変数名がシグネチャーに存在しているか確認する
            if (ExistSignature(projectHandle, signatureName) == true)
            {
                // A name already declared by a POU, GVL or device anywhere in the project is
                // accepted as is, with the same result values as the skipped case.
                autoDeclareName = signatureName;
                if (isCommittecFromEnter_In == true)
                {
                    result = ResultOperationGridItem.InputDirect;
                }
                else
                {
                    result = ResultOperationGridItem.OK_InputAssistant;
                }

                return result;
            }

            // ④ オートデクレアの実行
            IEditorView editorView = SystemInstances.Engine.Frame.ActiveView as IEditorView;
            // This path requires an editor view to be active. The target object is taken from that
            // editor in the primary project, not from projectHandle, and a non-editor active view
            // leaves editorView null.
            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(SystemInstances.Engine.Projects.PrimaryProject.Handle, editorView.Editor.ObjectGuid);
            IAutoDeclareService4 autoDeclareService = ComponentManager.Singleton.CreateInstance<IAutoDeclareService4>(GMProgrammerGuidDefine.GUIDAUTODECLARESERVICE);
            // An empty signature name skips the service, leaving autoDeclare null and the result
            // CancelOrExceptionValue.
            if (autoDeclareService != null && signatureName != string.Empty)
            {
                if (isCommittecFromEnter_In == true)
                {
                    // For entries committed with Enter, an Up key is queued to the focused window
                    // through SendKeys before the service is invoked.
                    SendKeys.Send("{UP}");
                }

                autoDeclare = autoDeclareService.Invoke2(
                    editorView.Editor.ProjectHandle,
                    metaObject.ObjectGuid,
                    signatureName,
                    false,
                    type);
            }

            // ⑤ オートデクレアの結果に応じて戻り値を調整
            if (autoDeclare is null == false)
            {
                // Only the first returned declaration is used. If its Name is null, the original
                // signature name is returned, still with OK_AutoDeclare.
                if(autoDeclare[0].Name is null == false)
                {
                    autoDeclareName = autoDeclare[0].Name;
                }
                else
                {
                    autoDeclareName = signatureName;
                }

                result = ResultOperationGridItem.OK_AutoDeclare;
            }
            else
            {
                autoDeclareName = signatureName;
                result = ResultOperationGridItem.CancelOrExceptionValue;
            }

            return result;
        }

        /// <summary>
        /// A null variable counts as hidden, so callers that filter on this also skip nulls;
        /// otherwise the hide compile attribute decides.
        /// </summary>
        public static bool IsHiddenVariable(IVariable var)
        {
            if (var == null)
            {
                return true;
            }
            return var.HasAttribute(CompileAttributes.ATTRIBUTE_HIDE);
        }

        /// <summary>
        /// Returns the handle of the first open project whose Id equals projectName, ignoring case.
        /// Returns -1 when none matches or the enumeration throws; IsRemoveDeviceFromProject treats
        /// -1 as no project.
        /// </summary>
        public static int GetProjectHandle(string projectName)
        {
            try
            {
                foreach (IProject pro in SystemInstances.Engine.Projects.Projects)
                {
                    if (pro.Id.Equals(projectName, StringComparison.OrdinalIgnoreCase))
                    {
                        return pro.Handle;
                    }
                }
            }
            catch
            {
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Combines GetLibManItems and GetLibManItemIndex. Returns null when the project has no
        /// library manager, reading it fails, or no resolved placeholder library has the display
        /// name libraryName, ignoring case.
        /// </summary>
        public static ILibManItem GetLibManItem(int projectHandle, string libraryName)
        {
            ILibManItem[] libManItems = GetLibManItems(projectHandle);
            if (null == libManItems)
            {
                return null;
            }

            int index = GetLibManItemIndex(libManItems, libraryName);
            if (-1 == index)
            {
                return null;
            }

            return libManItems[index];
        }

        /// <summary>
        /// Searches the CFC items in order for a page with the given id. An implementation without
        /// page support, or no match, gives null.
        /// </summary>
        public static ICFCPage GetCFCPage(ICFCImplementationObject cfc, long pageId)
        {
            ICFCPage retVal = null;
            if (typeof(ICFCSupportsPages).IsAssignableFrom(cfc.GetType()))
            {
                foreach (ICFCItem item in cfc.Items)
                {
                    if (typeof(ICFCPage).IsAssignableFrom(item.GetType()) && item.Id == pageId)
                    {
                        retVal = (ICFCPage)item;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Uses the first open editor view of the object and returns -1 when none is open or it is
        /// not a POU editor. A POU editor found here must show a CFC implementation, because its
        /// view model is read without a further check.
        /// </summary>
        public static int GetCFCEditorGridSize(int projectHandle, Guid objectGuid)
        {
            IMetaObjectStub metaObjectStub = SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);
            IEditorView[] editorViews = SystemInstances.Engine.Frame.GetEditorViews(metaObjectStub);
            IView view = editorViews.FirstOrDefault<IEditorView>();
            IPOUEditor pouEditor = view as IPOUEditor;
            if (null != pouEditor)
            {
                ICFCEditor cfceditor = pouEditor.ImplementationEditorView as ICFCEditor;
                ICFCViewModel viewmodel = cfceditor.ViewModel;
                return viewmodel.GridSize;
            }

            return -1;
        }

        /// <summary>
        /// Collects every signature member name in the application's precompile context that starts
        /// with valiableName, then passes them to Unique. The result is the name plus the first
        /// free "_n" suffix counting from 0: with "Var_0" and "Var_1" present, "Var" gives "Var_2".
        /// Any exception yields an empty string.
        /// </summary>
        public static string CheckSignature(Guid activeApplication, string valiableName)
        {
            try
            {
                IPreCompileContext precontext = SystemInstances.LanguageModelMgr.GetPrecompileContext(activeApplication);
                ISignature[] sigs = precontext.AllSignatures;
                List<string> buf = new List<string>();
                foreach (ISignature sig in sigs)
                {
                    if (sig is not null)
                    { 
                        for (int i = 0; i < sig.All.Length; i++)
                        {
                            if (sig[i].OrgName.StartsWith(valiableName))
                            {
                                buf.Add(sig[i].OrgName);
                            }
                        }
                    }
                }
                return Unique(buf, valiableName);
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// The engine, the object manager, a primary project and its active application must all
        /// exist; otherwise the result is false.
        /// </summary>
        public static bool IsOnLine()
        {
            if (null == SystemInstances.Engine || null == SystemInstances.ObjectMgr)
            {
                return false;
            }
            //Check if project is valid
            if (null == SystemInstances.Engine.Projects.PrimaryProject || SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication == Guid.Empty)
            {
                return false;
            }

            Guid project = SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication;
            IOnlineApplication onlineApplication = SystemInstances.OnlineMgr.GetApplication(project);
            // Online means the active application is logged in or its online device reports a
            // connection; either one is enough.
            return (onlineApplication != null && onlineApplication.IsLoggedIn == true)
                || (onlineApplication != null && onlineApplication.OnlineDevice != null && onlineApplication.OnlineDevice.IsConnected == true);
        }

        /// <summary>
        /// Loads the assembly by display name, looks up tybe as a full type name and creates it
        /// with its public parameterless constructor. An unknown type name gives a null
        /// controlType, on which CreateInstance throws. Load and constructor failures go to the
        /// caller.
        /// </summary>
        public static object GetAssemblyObject(string assemblyString, string tybe, out Assembly assembly, out Type controlType)
        {
            assembly = Assembly.Load(assemblyString);
            controlType = assembly.GetType(tybe);
            object o = Activator.CreateInstance(controlType);
            return o;
        }

        /// <summary>
        /// 大きさと位置をチェックし有効な値（異常値でないかどうかをチェック
        /// </summary>
        /// <param name="ptLocation">フォーム位置</param>
        /// <param name="size">フォームサイズ</param>
        /// <returns>いずれかのスクリーンと重なる場合true</returns>
        public static bool IntersectsAnyVisibleScreen(Point ptLocation, Size size)
        {
            // IntersectsWith needs a real overlap, so a window that only shares an edge with a
            // screen does not count. With screens at non-negative coordinates, a window at (-5000,
            // -5000) sized 800x600 gives false.
            Rectangle rect = new Rectangle(ptLocation, size);

            bool isWithInRange = false;

            //全てのスクリーンの中にWindowが含まれたかチェックする
            foreach (Screen screen in Screen.AllScreens)
            {
                if (rect.IntersectsWith(screen.Bounds))
                {
                    isWithInRange = true;
                    break;
                }
            }

            return isWithInRange;
        }

        /// <summary>
        /// Returns the first repository source marked Internal, or null when none is.
        /// </summary>
        public static IRepositorySource GetRepositorySource()
        {
            IDeviceRepository repository = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IDeviceRepository>();
            foreach (IRepositorySource source in repository?.Sources)
            {
                if (source.Internal == true)
                {
                    return source;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false for a -1 handle or a null or empty id list. Otherwise it collects the
        /// devices whose identification is in the list; if there are any, one prompt asks before
        /// removing all of them. Returns true when none matched or they were removed, and false
        /// when the user declines.
        /// </summary>
        public static bool IsRemoveDeviceFromProject(int projectHandle, List<IDeviceIdentification> listDeviceIds)
        {
            if (projectHandle == -1 || listDeviceIds == null || listDeviceIds.Count == 0)
            {
                return false;
            }

            Guid[] guids = SystemInstances.ObjectMgr.GetAllObjects(projectHandle);
            List<Guid> guids_delete = new List<Guid>();

            foreach (Guid guid in guids)
            {
                IMetaObject meta = SystemInstances.ObjectMgr.GetObjectToRead(projectHandle, guid);
                // Objects that cannot be read, or that are not IDeviceObject15, are skipped.
                if (meta?.Object is not IDeviceObject15 deviceObject)
                {
                    continue;
                }
                // List.Contains uses the identification type's Equals, so a match depends on how
                // that type defines equality.
                if (listDeviceIds.Contains(deviceObject.DeviceIdentification))
                {
                    guids_delete.Add(meta.ObjectGuid);
                }
            }

            if (guids_delete.Count > 0)
            {
                // A single prompt, with Yes as the default answer, covers every matched device;
                // answering No removes none of them.
                if (SystemInstances.MessageService.Prompt(Resources.Uninstall_Used_Confirm, PromptChoice.YesNo, PromptResult.Yes, "DeviceUninstall") == PromptResult.Yes)
                {
                    foreach (Guid id in guids_delete)
                    {
                        SystemInstances.ObjectMgr.RemoveObject(projectHandle, id);
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        public static bool CheckDeviceVersion(IDeviceObject? deviceObject = null)
        {
            if (deviceObject is null)
            {
                deviceObject = GMObjectsHelper.GetMetaObject(SpecifiedObject.Device)?.Object as IDeviceObject;
            }

            if (deviceObject is not null && Version.TryParse((deviceObject as IDeviceObject5).DeviceIdentificationNoSimulation.Version, out Version ver))
            {
                if (ver >= new Version(1, 3, 1, 0))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool CheckDeviceVersion(Version ver, IDeviceObject? deviceObject = null)
        {
            if (deviceObject is null)
            {
                deviceObject = GMObjectsHelper.GetMetaObject(SpecifiedObject.Device)?.Object as IDeviceObject;
            }

            if (deviceObject is not null && Version.TryParse((deviceObject as IDeviceObject5).DeviceIdentificationNoSimulation.Version, out Version ver2))
            {
                if (ver2 >= ver)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Makes sure a "SystemVar" folder exists under the active application, finds or creates
        /// one System_GVL and one System_PRG there, moves both into the folder and expands it. The
        /// steps run in that order; a false return leaves whatever earlier steps created in place.
        /// </summary>
        public static bool AddSystemGroupToApplication()
        {
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            if (project == null) return false;

            IStructuredView structureView = SystemInstances.ObjectMgr.GetStructuredView(project.Handle, GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);
            if (structureView == null) return false;

            Guid activeApp = SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication;
            // CreateFolder overwrites this. Guid.Empty afterwards means the folder could not be
            // made, even though CreateFolder reported success.
            Guid systemFolder_GUID = Guid.Empty;

            // アプリケーション直下にSysmtemVarフォルダがなければ生成し、下記オブジェクトを下に移動させる
            if (CreateFolder(project.Handle, activeApp, "SystemVar", out systemFolder_GUID) == false || systemFolder_GUID == Guid.Empty)
            {
                return false;
            }

            Guid sysVar_GUID = Guid.Empty;
            Guid sysPrg_GUID = Guid.Empty;

            // System_GVL などが存在すれば使用する GUIDを取得する
            foreach (Guid guid in SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, activeApp).SubObjectGuids)
            {
                // Only direct children of the application are examined. A name must match exactly
                // and the type must be a GVL or a POU respectively, so a folder named System_GVL
                // is ignored.
                IMetaObjectStub stub = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid);

                bool isSysVar = stub.Name == "System_GVL" &&
                       typeof(IGVLObject).IsAssignableFrom(stub.ObjectType);
                bool isSysPrg = stub.Name == "System_PRG" &&
                       typeof(IPOUObject).IsAssignableFrom(stub.ObjectType);

                if (isSysVar == true)
                {
                    // A second match aborts with false before anything is created or moved.
                    if (sysVar_GUID != Guid.Empty)
                    {
                        return false; // 複数あっても知らんので落とす
                    }
                    sysVar_GUID = guid;
                }

                if (isSysPrg == true)
                {
                    if (sysPrg_GUID != Guid.Empty)
                    {
                        return false; // 複数あっても知らんので落とす
                    }
                    sysPrg_GUID = guid;
                }
            }

            // なければ生成
            if (sysVar_GUID == Guid.Empty)
            {
                // Created with the default empty VAR_GLOBAL declaration under the active
                // application.
                bool isSuccess = CreateGVLObject(project, "System_GVL", out sysVar_GUID);
                if (isSuccess == false)
                {
                    return false;
                }
            }

            if (sysPrg_GUID == Guid.Empty)
            {
                // The program gets a structured text implementation from the factory and a
                // placeholder comment as its body; {0} in the header becomes System_PRG.
                IImplementationObject implementation_obj = ComponentManager.Singleton.CreateInstance<ISTImplementationObject>(GMProgrammerGuidDefine.GUIDSTIMPLEMENTATIONOBJECTFACTORY);
                bool isSuccess = CreatePOUObject(project, implementation_obj, "System_PRG", out sysPrg_GUID, "PROGRAM {0}\nVAR\nEND_VAR", "// コンテンツ待ち");
                if (isSuccess == false)
                {
                    return false;
                }
            }

            // Nodes are taken from the structure view fetched at the start. A missing node returns
            // false after the folder and the objects already exist.
            ISVNode folder_sysvar = structureView.GetNode(systemFolder_GUID);

            ISVNode sysvar = structureView.GetNode(sysVar_GUID);
            if (folder_sysvar == null || sysvar == null)
            {
                return false;
            }
            // 下に移動
            sysvar.MoveObject(folder_sysvar);

            ISVNode sysprg = structureView.GetNode(sysPrg_GUID);
            if (sysprg == null)
            {
                return false;
            }
            // 下に移動
            sysprg.MoveObject(folder_sysvar);

            // Runs only after both objects have been moved into the folder.
            ExpandFolder(systemFolder_GUID);

            return true;
        }

        /// <summary>
        /// Expands the node in the first open navigator bound to the device navigator structured
        /// view; if no such navigator is open, nothing happens.
        /// </summary>
        public static void ExpandFolder(Guid objectGuid)
        {
            IView[] views = SystemInstances.Engine.Frame.GetViews();
            foreach (IView view in views)
            {
                if (view is INavigatorControl3 && ((INavigatorControl)view).StructuredViewGuid == GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY)
                {
                    ((INavigatorControl3)view).Expand(objectGuid);
                    break;
                }
            }
        }

        /// <summary>
        /// 編集中オブジェクトの実装を変更用に取得する
        /// </summary>
        /// <param name="projectHandle">プロジェクトハンドル</param>
        /// <param name="objectGuid">編集中オブジェクト</param>
        /// <param name="implementation">期待する実装言語</param>
        /// <param name="metaObject">変更用に開いたメタオブジェクト（言語が異なる場合はnull）</param>
        /// <returns>実装オブジェクト</returns>
        public static IImplementationObject GetEditedObject(int projectHandle, Guid objectGuid, GMProgrammerDefine.EditorImplementation implementation, out IMetaObject metaObject)
        {
            metaObject = null;
            // A read copy is checked first, so an object in the wrong language is never opened for
            // modification; asking for CFC on an ST program returns null with metaObject null.
            IImplementationObject readImplementation = GetImplementation(SystemInstances.ObjectMgr.GetObjectToRead(projectHandle, objectGuid)?.Object);
            bool isExpected = implementation switch
            {
                GMProgrammerDefine.EditorImplementation.ST => readImplementation is ISTImplementationObject,
                GMProgrammerDefine.EditorImplementation.NWL => readImplementation is INWLImplementationObject,
                GMProgrammerDefine.EditorImplementation.CFC => readImplementation is ICFCImplementationObject,
                _ => false,
            };
            if (!isExpected)
            {
                return null;
            }

            // The caller receives this modifiable meta object and must pass it to SetObject to
            // save edits made to the returned implementation.
            metaObject = SystemInstances.ObjectMgr.GetObjectToModify(projectHandle, objectGuid);
            return GetImplementation(metaObject?.Object);
        }

        /// <summary>
        /// ナビゲータがフォーカスを持つか
        /// </summary>
        public static bool IsNavigatorFocused()
        {
            // A null engine or frame makes the null-conditional chain yield null, which gives
            // false.
            return SystemInstances.Engine?.Frame?.ActiveView is INavigatorControl;
        }

        /// <summary>
        /// 言語モデル更新
        /// </summary>
        public static void UpdateLanguageModel(SpecifiedObject specifiedObject)
        {
            // Nothing happens unless the engine implements IEngine2 and GMObjectsHelper finds the
            // object. The update uses the primary project's handle.
            IEngine2 engine2 = SystemInstances.Engine as IEngine2;
            if (engine2 != null)
            {
                IMetaObject devMoStub = GMObjectsHelper.GetMetaObject(specifiedObject);
                if (devMoStub != null)
                {
                    engine2.UpdateLanguageModel(engine2.Projects.PrimaryProject.Handle, devMoStub.ObjectGuid);
                }
            }
        }
        #endregion

        #region private method
        /// <summary>
        /// DEO-9823 モーションタスクのインターバル時間をRTEX通信周期に合わせるかどうか
        /// </summary>
        /// <param name="isSetCyclic">周期タスクに変更するか</param>
        public static void UpdateRTEXMotionTaskInterval(bool isSetCyclic)
        {
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            if (project != null && project.ActiveApplication != Guid.Empty)
            {
                // Works only when there is a primary project with an active application and a
                // MotionTask object.
                IMetaObject metaObject2 = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.MotionTask);
                if (metaObject2 != null)
                {
                    IMetaObject metaObject3 = SystemInstances.ObjectMgr.GetObjectToModify(metaObject2);
                    if (typeof(ITaskObject).IsAssignableFrom(metaObject3.Object.GetType()))
                    {
                        ITaskObject taskObject = metaObject3.Object as ITaskObject;
                        try
                        {
                            if (isSetCyclic == true)
                            {
                                // マスタのコネクタ情報からインターバル時間を取得
                                metaObject2 = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.RtexMaster);
                                // When isSetCyclic is true the RtexMaster object must exist; if it
                                // does not, the exception is swallowed below and the task is
                                // committed without changes.
                                if (typeof(IDeviceObject).IsAssignableFrom(metaObject2.Object.GetType()))
                                {
                                    IDeviceObject deviceObject = metaObject2.Object as IDeviceObject;
                                    IConnectorCollection connectors = deviceObject.Connectors;
                                    foreach (IConnector connector in connectors)
                                    {
                                        if (connector.ModuleType == (int)ModuleType.MasterCommunication)
                                        {
                                            // The parameter's current value is compared with the
                                            // value of each enumeration entry to find the selected
                                            // entry.
                                            IParameter parameter = connector.HostParameterSet.GetParameter(0x85000002);
                                            if (parameter.IsEnumeration || typeof(IEnumerationDataElement).IsAssignableFrom(parameter.GetType()))
                                            {
                                                IEnumerationDataElement element = (IEnumerationDataElement)parameter;
                                                IEnumerationValue[] values = element.EnumerationValues;
                                                foreach (IEnumerationValue value in values)
                                                {
                                                    string val = element.GetValueForEnumeration(value);
                                                    if (val.Equals(parameter.Value))
                                                    {
                                                        // IEnumerationValue→string型変換後、「/」以降を取り出し
                                                        string valueStr = value.ToString().Substring(value.ToString().IndexOf('/') + 1, 3);
                                                        // Three characters after the first "/" of the entry
                                                        // text are taken and "ms" is removed before parsing.
                                                        // An entry "x/0.5ms" gives "0.5", an interval "500";
                                                        // "x/1ms" gives "1", an interval "1000". A parse
                                                        // failure leaves 0 and gives "0".
                                                        double.TryParse(valueStr.Replace("ms", string.Empty), out double double_val);

                                                        // The task becomes cyclic with the interval in
                                                        // microseconds, the bare-number form that
                                                        // TimeUnitToIECTime produces for µs.
                                                        taskObject.KindOf = KindOfTask.Cyclic;
                                                        taskObject.Interval = (double_val * 1000).ToString();
                                                        taskObject.IntervalUnit = "µs";
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // モーション割込みタスクに変更（EVメーカー初期値）
                                taskObject.KindOf = KindOfTask.Interrupt;
                                // Interval and unit are cleared when switching to interrupt, so no
                                // cyclic timing is left on the task.
                                taskObject.Interval = string.Empty;
                                taskObject.IntervalUnit = string.Empty;
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // The commit runs in finally whether or not the update threw. BModify
                            // is raised only for the duration of SetObject.
                            if (metaObject3 != null)
                            {
                                BModify = true;
                                SystemInstances.ObjectMgr.SetObject(metaObject3, true);
                                BModify = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 小数部の有効桁を求める
        /// </summary>
        /// <param name="strNumeric">判定対象文字列</param>
        /// <returns>有効桁</returns>
        public static int GetDecimalPlaces(string strNumeric)
        {
            if (string.IsNullOrEmpty(strNumeric))
            {
                return -1;
            }

            // Counts the characters after the first '.'. "3.140" gives 3 (trailing zeros count),
            // "12." gives 0, and "12" gives -1. Every character after the dot counts, so "1.5e3"
            // gives 3.
            int n = strNumeric.IndexOf('.');
            if(strNumeric.IndexOf('.') == -1)
            {
                return -1;
            }

            return strNumeric.Length - n -1;
        }

        /// <summary>
        /// Parses IEC literals with a base prefix: "16#FF" gives 255, "8#17" gives 15, "2#101"
        /// gives 5. Other text is parsed as a decimal long after trimming, so " 42 " gives 42. Bad
        /// digits, overflow or a bare prefix such as "16#" return false with value 0.
        /// </summary>
        public static bool TryParseValueToLong(string input, out long value)
        {
            value = 0L;

            try
            {
                if (string.IsNullOrEmpty(input))
                {
                    return false;
                }

                input = input.Trim();

                if (input.StartsWith("16#")) // 16進数
                {
                    // Convert.ToInt64 in base 16 reads a 16-digit value as two's complement, so
                    // "16#FFFFFFFFFFFFFFFF" gives -1.
                    value = Convert.ToInt64(input.Substring(3), 16);
                }
                else if (input.StartsWith("8#")) // 8進数
                {
                    value = Convert.ToInt64(input.Substring(2), 8);
                }
                else if (input.StartsWith("2#")) // 2進数
                {
                    value = Convert.ToInt64(input.Substring(2), 2);
                }
                else // 10進数
                {
                    return long.TryParse(input, out value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static double PositionRound(double inputPos)
        {
            // Rounds half away from zero by adding ±0.5 and truncating through long: 2.5 gives 3,
            // -2.5 gives -3, 2.4 gives 2. Magnitudes of 2^53 or more, NaN and infinities fail the
            // range test and are returned unchanged.
            double limit = Math.Pow(2, 53);
            if (-limit < inputPos && inputPos < limit)
            {
                inputPos += inputPos >= 0 ? 0.5 : -0.5;
                inputPos = (long)inputPos;
            }

            return inputPos;
        }

        public static uint GcdUi32(uint val1, uint val2)
        {
            uint big;
            uint small;

            if (val1 > val2)
            {
                big = val1;
                small = val2;
            }
            else
            {
                big = val2;
                small = val1;
            }

            // Euclid's algorithm on the larger and smaller value. For 18 and 12: 18 % 12 = 6, then
            // 12 % 6 = 0, so 6 is returned. Equal inputs return that value.
            uint calc = big % small;
            while (calc != 0)
            {
                big = small;
                small = calc;
                calc = big % small;
            }

            return small;
        }

        private static string Unique(IEnumerable<string> existing, string name, int start = 0)
        {
            int number = start;
            // Appends the first free "_n" suffix counting from start, and the bare name is never
            // returned even when it is free: "Axis" with no clashes gives "Axis_0". The whole list
            // is scanned again for each number tried.
            while (existing.Any(o => o == name + "_" + number))
            {
                number++;
            }

            return name + "_" + number;
        }

        /// <summary>
        /// 発生IDを必ず表示させる
        /// </summary>
        private static string AppendEventId(string errorMessage, string eventId)
        {
            // For example, "Failed" and "42" give "Failed", a blank line, then "Event ID: 42".
            return string.Concat(errorMessage, "\r\n\r\nEvent ID: " + eventId);
        }

        private static IImplementationObject GetImplementation(IObject obj)
        {
            // Only POU, action, transition, property accessor and method objects have an
            // implementation here. Any other object, or null, reaches the default case and gives
            // null.
            switch (obj)
            {
                case IPOUObject pou:
                    return pou.Implementation;
                case IActionObject action:
                    return action.Implementation;
                case ITransitionObject transition:
                    return transition.Implementation;
                case IPropertyAccessorObject accessor:
                    return accessor.Implementation;
                case IPOUMethodObject method:
                    return method.Implementation;
                default:
                    return null;
            }
        }

        private static ILibManItem[] GetLibManItems(int projectHandle)
        {
            // Reads every object's stub in the project until the first library manager. A read
            // failure on it returns null, and later library managers are not tried.
            Guid[] guids = SystemInstances.ObjectMgr.GetAllObjects(projectHandle);
            foreach (Guid guid in guids)
            {
                IMetaObjectStub metaObjectStub = SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, guid);
                if (typeof(ILibManObject).IsAssignableFrom(metaObjectStub.ObjectType))
                {
                    try
                    {
                        IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(projectHandle, guid);
                        ILibManObject libManObject = metaObject.Object as ILibManObject;
                        return libManObject.GetAllLibraries(true);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        private static int GetLibManItemIndex(ILibManItem[] libManItems, string libraryName)
        {
            try
            {
                // Only placeholder entries with an effective resolution are compared. The first
                // whose display name equals libraryName, ignoring case, gives its index. No match
                // or an exception gives -1.
                for (int i = 0; i < libManItems.Length; i++)
                {
                    if (!(libManItems[i] is IPlaceholderLibManItem))
                    {
                        continue;
                    }
                    if (((IPlaceholderLibManItem)libManItems[i]).EffectiveResolution == null)
                    {
                        continue;
                    }
                    if (((IPlaceholderLibManItem)libManItems[i]).EffectiveResolution.DisplayName.Equals(libraryName, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            catch
            {
                return -1;
            }
            return -1;
        }

        private static bool ExistSignature(int projectHandle, string signatureName)
        {
            // Linear scan that reads every object in the project. Only POU, GVL and device objects
            // are asked for their signature, and a member's OrgName must equal signatureName
            // exactly, including case.
            foreach (Guid guid in SystemInstances.ObjectMgr.GetAllObjects(projectHandle))
            {
                IMetaObject meta = SystemInstances.ObjectMgr.GetObjectToRead(projectHandle, guid);
                if (typeof(IPOUObject).IsAssignableFrom(meta.Object.GetType())
                    || typeof(IGVLObject).IsAssignableFrom(meta.Object.GetType())
                    || typeof(IDeviceObject).IsAssignableFrom(meta.Object.GetType()))
                {
                    ISignature in_signature;
                    in_signature = SystemInstances.LanguageModelMgr.FindSignature(meta.ObjectGuid, out IPreCompileContext info);

                    if (in_signature != null)
                    {
                        for (int i = 0; i < in_signature.All.Length; i++)
                        {
                            if (in_signature[i].OrgName == signatureName)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// IP addres hex format togle to string format
        /// </summary>
        /// <param name="strBefoer">byte[4] address byte</param>
        /// <returns>string format</returns>
        private static string IPAddresByteToStringFormat(byte[] strBefoer)
        {
            // IPアドレスは4バイト固定で対応する
            if (!(strBefoer.Length == 4))
            {
                // Only a 4-byte IPv4 address is formatted; a 16-byte IPv6 address returns null.
                return null;
            }

            return (string.Format("[{0,3},{1,3},{2,3},{3,3}]", strBefoer[0], strBefoer[1], strBefoer[2], strBefoer[3]));
        }
        #endregion
    }
}
