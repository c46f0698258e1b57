/*
 * A navigator command that opens a dialog for adding devices to the project tree. It decides
 * visibility by walking up from the selected object's parents. Under a modular bridge module, the
 * device is asked for insertable interfaces. Otherwise its type and id are matched against a fixed
 * list of allowed identifications. Enabled walks the parents again and also rejects limited
 * devices, and ExecuteBatch picks a Select-mode form seeded with existing child names or an
 * Append-mode form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.DeviceObject;

using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMObjectManagement;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    [TypeGuid("{9BC40226-8B83-41A6-BA95-A62D780AF392}")]
    public class GMAppendDeviceCommand : CustomCommandBase, IStandardCommand, ICommand
    {
        /// <summary>
        /// Allowed identifications as type number, id string and version. Only Type and Id are
        /// compared in IsVisible, and the version is not read in this class. The ids are
        /// upper-cased here, though the later comparison ignores case anyway.
        /// </summary>
        private List<DeviceIdentification> enableDevices = new List<DeviceIdentification>
        {
            new DeviceIdentification(4102,"16A9 0001".ToUpper(), "1.0.0.0"),
            new DeviceIdentification(4102,"16A9 0002".ToUpper(), "1.0.0.0"),
            new DeviceIdentification(4102,"16A9 0006".ToUpper(), "2.0.0.0"),
            new DeviceIdentification(4102,"16A9 0007".ToUpper(), "2.0.0.0"),
            new DeviceIdentification(4102,"16A9 0008".ToUpper(), "2.0.0.0"),
            new DeviceIdentification(1248,"FFFF 0001".ToUpper(), "3.5.5.0"),
            new DeviceIdentification(110,"0000 0002".ToUpper(), "4.2.0.0"),
            new DeviceIdentification(88,"0000 0003".ToUpper(), "3.5.15.0"),
            new DeviceIdentification(100,"0000 100B".ToUpper(), "3.5.15.20"),
            new DeviceIdentification(100,"16A9 100B".ToUpper(), "3.5.15.20"),
            new DeviceIdentification(120,"0000 1016".ToUpper(), "3.5.15.20"),
            new DeviceIdentification(120,"16A9 1016".ToUpper(), "3.5.15.20"),
            new DeviceIdentification(92,"0000 0001".ToUpper(), "3.5.15.0"),
            new DeviceIdentification(90, "0000 0002".ToUpper(), "3.5.15.0"),
            new DeviceIdentification(4097, "0000 000a".ToUpper(), "3.5.21.10"),
            new DeviceIdentification(64, "0000 1002".ToUpper(), "3.5.15.30"),
            new DeviceIdentification(64, "0000 0001".ToUpper(), "2.0.1.0")
        };

        public string Name
        {
            // The trailing ellipsis marks a command that opens a dialog before acting.
            get { return Resources.COMMAND_NAME_ADD_DEVICE  + "..."; }
        }
        public string Description
        {
            // Inserts the command name into the shared description format string.
            get { return string.Format(Resources.COMMAND_DESCRIPTION, Resources.COMMAND_NAME_ADD_DEVICE); }
        }
        public string ToolTipText
        {
            get { return Resources.COMMAND_NAME_ADD_DEVICE; }
        }

        /// <summary>
        /// Walks up from the selection to the first ancestor that is the default controller object
        /// or either bridge module variant, and judges the limit-device check on that ancestor.
        /// Only when no such ancestor exists is the selection itself checked.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                bool result = true;
                IMetaObject metaObj = GetSelectedObject(true);
                IMetaObject metaObjOrg = metaObj;

                // Stops at the root (empty parent guid) or when the object lookup returns null.
                while (metaObj != null && metaObj.ParentObjectGuid != Guid.Empty)
                {
                    metaObj = SystemInstances.ObjectMgr.GetObjectToRead(metaObj.ProjectHandle, metaObj.ParentObjectGuid);
                    if (GMObjectsHelper.CheckDefaultObject(metaObj, SpecifiedObject.Controller))
                    {
                        return IsVisible(false) && !GMObjectsHelper.IsLimitDevice(metaObj);
                    }
                    if (GMObjectsHelper.CheckDeviceIdentification(metaObj, DeviceIdentifire.ModularBridgeModule)
                        || GMObjectsHelper.CheckDeviceIdentification(metaObj, DeviceIdentifire.ModularTCPIPBridgeModule))
                    {
                        return IsVisible(false) && !GMObjectsHelper.IsLimitDevice(metaObj);
                    }
                }

                // Fallback when no controller or bridge ancestor was found on the way to the root.
                result = IsVisible(false) && !GMObjectsHelper.IsLimitDevice(metaObjOrg);

                return result;
            }
        }

        /// <summary>
        /// Decides visibility itself only while the navigator has focus, and hides the command
        /// entirely while online. In every other case the base class decides.
        /// </summary>
        public override bool IsVisible(bool bContextMenu)
        {
            if (GMCommon.GMCommonUtil.IsNavigatorFocused())
            {
                if (GMCommon.GMCommonUtil.IsOnLine())
                {
                    return false;
                }

                IMetaObject deviceObj = GetSelectedObject(true);
                // A selection that is not a device object yields null here and falls through to
                // the CJ-family branch.
                IDeviceObject device = deviceObj?.Object as IDeviceObject;

                if (device != null)
                {
                    IMetaObject parent = deviceObj;
                    // Only the nearest bridge-module ancestor matters, since the first match
                    // returns.
                    while (parent.ParentObjectGuid != Guid.Empty)
                    {
                        parent = SystemInstances.ObjectMgr.GetObjectToRead(parent.ProjectHandle, parent.ParentObjectGuid);
                        if (GMObjectsHelper.CheckDeviceIdentification(parent, DeviceIdentifire.ModularBridgeModule) ||
                            GMObjectsHelper.CheckDeviceIdentification(parent, DeviceIdentifire.ModularTCPIPBridgeModule))
                        {
                            // Passes the selection's current child count. A non-null array decides
                            // by whether it is empty, while null falls through to the
                            // version-gated EtherCAT check.
                            var ifs = device.GetPossibleInterfacesForInsert(deviceObj.SubObjectGuids.Length);
                            if (ifs != null)
                                return ifs.Length > 0;

                            if (GMCommon.GMCommonUtil.CheckDeviceVersion(new Version(1, 4, 1, 0)))
                            {
                                return GMObjectsHelper.EnableEtherCatDeviceCommand(deviceObj);
                            }
                            return false;
                        }
                    }                    

                    // The type must always match. Then either the id matches ignoring case and the
                    // device is not the default EtherCAT slave object, or it is that slave object
                    // and is named "Device" or contains "LANPort" plus digits. The regex is
                    // unanchored, so "XLANPort2" matches too. Example: type 64 with id "0000 1002"
                    // on a non-slave device is visible.
                    return enableDevices.Exists(d => d.Type == device.DeviceIdentification.Type
                            && ((d.Id.Equals(device.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)
                                    && !GMObjectsHelper.CheckDefaultObject(device.MetaObject, SpecifiedObject.EtherCATSlave))
                                || (GMObjectsHelper.CheckDefaultObject(device.MetaObject, SpecifiedObject.EtherCATSlave)
                                    && (device.MetaObject.Name == "Device"
                                        || Regex.IsMatch(device.MetaObject.Name, @"LANPort([0-9]+)")))));
                }
                else if ((GMObjectsHelper.DeviceType == SpecifiedDeviceType.CJ3A || GMObjectsHelper.DeviceType == SpecifiedDeviceType.CJ ||
                        GMObjectsHelper.DeviceType == SpecifiedDeviceType.EsDash || GMObjectsHelper.DeviceType == SpecifiedDeviceType.EsMotionMLT)
                        && deviceObj?.Object as IExplicitConnector != null)
                {
                    // For the four CJ-family device types with an explicit connector selected, the
                    // decision is based on the CPU unit object rather than on the selection.
                    IMetaObject controller = GMObjectsHelper.GetMetaObject(SpecifiedObject.CPUUnit);
                    IMetaObject parent = deviceObj;

                    // On CJ only, any selection whose ancestor chain reaches the controller object
                    // is immediately visible. The parent guid is compared before each step up.
                    if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.CJ)
                    {
                        var cpuUnit = GMObjectsHelper.GetMetaObject(SpecifiedObject.Controller);
                        while (parent != null && parent.ParentObjectGuid != Guid.Empty)
                        {
                            if (parent.ParentObjectGuid == cpuUnit?.ObjectGuid)
                                return true;
                            parent = SystemInstances.ObjectMgr.GetObjectToRead(parent.ProjectHandle, parent.ParentObjectGuid);
                        }
                    }

                    // If the CPU unit is missing or is not a device object, the command is hidden.
                    IDeviceObject ecatMaster = controller?.Object as IDeviceObject;

                    if (ecatMaster != null)
                    {
                        // Repeats the bridge-module walk, starting from the CPU unit. The
                        // interface query uses the CPU unit's device but the selection's child
                        // count.
                        while (controller.ParentObjectGuid != Guid.Empty)
                        {
                            controller = SystemInstances.ObjectMgr.GetObjectToRead(controller.ProjectHandle, controller.ParentObjectGuid);
                            if (GMObjectsHelper.CheckDeviceIdentification(controller, DeviceIdentifire.ModularBridgeModule) ||
                                GMObjectsHelper.CheckDeviceIdentification(controller, DeviceIdentifire.ModularTCPIPBridgeModule))
                            {
                                var ifs = ecatMaster.GetPossibleInterfacesForInsert(deviceObj.SubObjectGuids.Length);
                                if (ifs != null)
                                    return ifs.Length > 0;

                                if (GMCommon.GMCommonUtil.CheckDeviceVersion(new Version(1, 4, 1, 0)))
                                {
                                    return GMObjectsHelper.EnableEtherCatDeviceCommand(deviceObj);
                                }
                                return false;
                            }
                        }                        

                        // Same matching rule as for a selected device, applied to the CPU unit's
                        // identification.
                        return enableDevices.Exists(d => d.Type == ecatMaster.DeviceIdentification.Type
                                && ((d.Id.Equals(ecatMaster.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)
                                        && !GMObjectsHelper.CheckDefaultObject(ecatMaster.MetaObject, SpecifiedObject.EtherCATSlave))
                                    || (GMObjectsHelper.CheckDefaultObject(ecatMaster.MetaObject, SpecifiedObject.EtherCATSlave)
                                        && (ecatMaster.MetaObject.Name == "Device"
                                            || Regex.IsMatch(ecatMaster.MetaObject.Name, @"LANPort([0-9]+)")))));
                    }
                    else
                        return false;
                }
                else
                {
                    // Neither a device nor a CJ-family connector, so the command stays hidden.
                    return false;
                }
            }

            return base.IsVisible(bContextMenu);
        }

        /// <summary>
        /// The arguments are not used. The target is always the current selection, and a null
        /// selection does nothing.
        /// </summary>
        public override void ExecuteBatch(string[] arguments)
        {
            IMetaObject metaObj = GetSelectedObject(true);
            var isCj = GMObjectsHelper.DeviceType == SpecifiedDeviceType.CJ3A || GMObjectsHelper.DeviceType == SpecifiedDeviceType.CJ ||
                        GMObjectsHelper.DeviceType == SpecifiedDeviceType.EsDash || GMObjectsHelper.DeviceType == SpecifiedDeviceType.EsMotionMLT;

            // Select mode covers the CPU unit, or the controller on CJ-family types. The form
            // receives the names already in use under those objects.
            if (GMObjectsHelper.CheckDeviceIdentification(metaObj, SpecifiedObject.CPUUnit)
                 || (isCj && GMObjectsHelper.CheckDeviceIdentification(metaObj, SpecifiedObject.Controller)))
            {
                GMAppendDeviceForm gMAppendDeviceForm = new GMAppendDeviceForm(metaObj, FunctionMode.Select)
                {
                    WorkingNames = GenerateEtherCATInstanceName()
                };
                gMAppendDeviceForm.ShowDialog(SystemInstances.FrameForm);
            }
            else if (metaObj != null)
            {
                // Any other non-null selection opens the form in Append mode without name seeding.
                GMAppendDeviceForm gMAppendDeviceForm = new GMAppendDeviceForm(metaObj, FunctionMode.Append);
                gMAppendDeviceForm.ShowDialog(SystemInstances.FrameForm);
            }
        }

        /// <summary>
        /// Gathers the names of the direct children of the CPU unit, then of the controller, in the
        /// primary project. Without a project the list is empty. Duplicate names are kept, and the
        /// order follows SubObjectGuids.
        /// </summary>
        public List<string> GenerateEtherCATInstanceName()
        {
            List<string> names = new List<string>();
            Guid[] childCpuDatas = null;
            IMetaObject parent = null;
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;

            if (project != null)
            {
                var childCpuObj = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.CPUUnit);

                if (childCpuObj != null)
                {
                    childCpuDatas = childCpuObj.SubObjectGuids;
                    foreach (var item in childCpuDatas)
                    {
                        // Each child guid is resolved against the primary project's handle.
                        parent = GMObjectsHelper.GetMetaObject(project.Handle, item);
                        names.Add(parent.Name);
                    }
                }

                var controller = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.Controller);

                if (controller != null)
                {
                    // Reuses the same locals for the controller's children, appending after the
                    // CPU unit's names.
                    childCpuDatas = controller.SubObjectGuids;
                    foreach (var item in childCpuDatas)
                    {
                        parent = GMObjectsHelper.GetMetaObject(project.Handle, item);
                        names.Add(parent.Name);
                    }
                }
            }

            return names;
        }
    }

}
