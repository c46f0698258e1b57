/*
 * Adjusts a new project right after it is created. Once all system instances exist,
 * OnAllSystemInstancesAvailable subscribes OnCommandExecuted, which reacts only to a file-new
 * command that was not cancelled. The handler climbs from the primary project's active application
 * to the top object of its tree. If that object is a device whose driver info supports
 * IDriverInfo12, it enables PLC always-mapping in bus-cycle mode, disables warnings-as-errors and
 * stores the object.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMDeviceEditor
{
    [TypeGuid("{FFA2FADD-1251-478F-8CAA-6FB887E8BE0B}")]
    [SystemInterface("Lorvolin.GMProgrammer.GMDeviceEditor.DeviceInitInterface")]
    public class DeviceInitInterface : ISystemInstanceRequiresInitialization
    {
        public void OnAllSystemInstancesAvailable()
        {
            // The subscription needs ICommandManager3; with any other manager the handler is never
            // attached and new projects are left unchanged.
            ICommandManager3 iCommandManager3 = Engine.CommandManager as ICommandManager3;
            if (iCommandManager3 != null)
            {
                iCommandManager3.CommandExecuted += new EventHandler<CommandExecutedEventArgs>(OnCommandExecuted);
            }
        }

        void OnCommandExecuted(object sender, CommandExecutedEventArgs e)
        {
            if (e.CommandGuid == GMProgrammerGuidDefine.GUIDFILENEWCOMMAND && !e.ExcecutionCancelled && (Engine.Projects.PrimaryProject != null))
            {
                // get ActiveApplication
                int nProjectHandle = Engine.Projects.PrimaryProject.Handle;
                Guid activeApp = Engine.Projects.PrimaryProject.ActiveApplication;
                if (!ObjectMgr.ExistsObject(nProjectHandle, activeApp))
                {
                    return;
                }
                IMetaObjectStub applicationStub = ObjectMgr.GetMetaObjectStub(nProjectHandle, activeApp);
                // The loop ends at the object with an empty parent GUID, the root of the tree that
                // contains the active application.
                while (applicationStub.ParentObjectGuid != Guid.Empty)
                {
                    applicationStub = ObjectMgr.GetMetaObjectStub(nProjectHandle, applicationStub.ParentObjectGuid);
                }
                // The object is first opened for reading to check its types. Write access is
                // requested only after both checks pass, and the driver info is then taken again
                // from the writable copy.
                IMetaObject applicationObject = ObjectMgr.GetObjectToRead(nProjectHandle, applicationStub.ObjectGuid);
                if (applicationObject == null)
                {
                    return;
                }
                IDeviceObject2 devObj = null;
                if (applicationObject.Object is IDeviceObject2 iDevObj2)
                {
                    devObj = iDevObj2;
                }
                else
                {
                    return;
                }
                IDriverInfo12 driverInfo = null;
                if (devObj.DriverInfo is IDriverInfo12 iDriv12)
                {
                    driverInfo = iDriv12;
                }
                else
                {
                    return;
                }

                applicationObject = ObjectMgr.GetObjectToModify(nProjectHandle, applicationStub.ObjectGuid);
                driverInfo = (IDriverInfo12)((IDeviceObject2)applicationObject.Object).DriverInfo;
                // Set the PlcAlwaysMapping to true
                driverInfo.PlcAlwaysMapping = true;
                driverInfo.PlcAlwaysMappingMode = AlwaysMappingMode.AlwaysInBusCycle;
                // Sets device compile warnings allow the update in GM PLC
                driverInfo.PlcCreateWarningsAsErros = false;
                // Stores the modified copy so that the three driver settings are kept.
                ObjectMgr.SetObject(applicationObject, true, null);
            }
        }
    }
}
