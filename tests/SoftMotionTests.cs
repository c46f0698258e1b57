using System;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Host;
using _3S.ElreVia.SoftMotion;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor;
using Xunit;

namespace GMProgrammer.Tests
{
    public class SoftMotionTests
    {
        private static Guid ApplicationOf(IProject project) => project.ActiveApplication;

        /// <summary>A controller whose target settings do not make it a motion controller: SoftMotion is only possible on it.</summary>
        private class PlcWithoutMotion : HostDeviceObject, IDeviceObject5
        {
            public PlcWithoutMotion() : base(new HostDeviceIdentification(4102, "16A9 0001", "1.0.0.0"))
            {
            }

            public new IDeviceIdentification DeviceIdentificationNoSimulation { get; } = new HostDeviceIdentification(4102, "0000 0000", "1.0.0.0");
        }

        private static IDeviceObject AddPlc(IProject project)
        {
            Guid device = SystemInstances.ObjectMgr.AddObject(project.Handle, Guid.Empty, Guid.NewGuid(), new PlcWithoutMotion(), "Device", -1);
            Guid logic = SystemInstances.ObjectMgr.AddObject(project.Handle, device, Guid.NewGuid(), new HostPlcLogicObjectFactory().Create(), "Plc Logic", -1);
            // The application under Plc Logic becomes the project's active application;
            // ApplicationOf relies on this.
            project.ActiveApplication = SystemInstances.ObjectMgr.AddObject(project.Handle, logic, Guid.NewGuid(), ComponentManager.Singleton.CreateInstance<IObject>(GMProgrammerGuidDefine.GUIDAPPLICATIONOBJECT), "Application", -1);
            return (IDeviceObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, device).Object;
        }

        private static void Select(IProject project, IObject obj)
        {
            ((HostProject)project).SelectedSVNodes = new[] { SystemInstances.ObjectMgr.GetStructuredView(project.Handle, Guid.Empty).GetNode(obj.MetaObject.ObjectGuid) };
        }

        private static IDeviceObject5 Read(IObject obj) => (IDeviceObject5)SystemInstances.ObjectMgr.GetObjectToRead(obj.MetaObject.ProjectHandle, obj.MetaObject.ObjectGuid).Object;

        [Fact]
        public void EnableAndDisableSoftMotionOfTheSelectedPlcFromTheDeviceMenu()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                IDeviceObject plc = AddPlc(project);
                Select(project, plc);
                var loader = (HostLibraryLoader)ComponentManager.Singleton.InstanceFactory.GetSystemInstance<HostLibraryLoader>();
                var enable = (EnableSoftMotionCommand)SystemInstances.Engine.CommandManager.GetCommand(TypeGuidAttribute.FromType(typeof(EnableSoftMotionCommand)).Guid);
                var disable = (DisableSoftMotionCommand)SystemInstances.Engine.CommandManager.GetCommand(TypeGuidAttribute.FromType(typeof(DisableSoftMotionCommand)).Guid);
                // While the status is Possible, only Enable is offered.
                Assert.Equal(ESoftMotionPLCStatus.Possible, SoftMotionPLCSettings.GetStatus(Read(plc)));
                Assert.True(enable.IsVisible(false));
                Assert.False(disable.IsVisible(false));

                enable.ExecuteBatch(enable.CreateBatchArguments());
                Assert.Equal(ESoftMotionPLCStatus.Enabled, SoftMotionPLCSettings.GetStatus(Read(plc)));
                // A second batch enable finds the status no longer Possible and adds no second axis pool.
                enable.ExecuteBatch(new[] { "Device" });
                Assert.Single(SystemInstances.ObjectMgr.GetAllObjects(project.Handle, new[] { "Device", CH.GeneralAxisPool_Name }));
                // Enabling pins the SM3_Basic placeholder to the current SoftMotion version,
                // 4.18.0.0.
                Assert.Equal(new Version(4, 18, 0, 0), SoftMotionVersion.GetVersion());
                Assert.Equal("SM3_Basic, 4.18.0.0 (ELREVIA)", loader.GetSystemPlaceholderLibraries(project.Handle, ApplicationOf(project)).Single(l => l.Key == "SM3_Basic").Value);
                Select(project, plc);
                Assert.False(enable.IsVisible(false));
                Assert.True(disable.IsVisible(false));

                // Disabling takes back everything Enable added: the axis pool and the placeholder
                // library.
                disable.ExecuteBatch(new[] { "Device" });
                Assert.Equal(ESoftMotionPLCStatus.Possible, SoftMotionPLCSettings.GetStatus(Read(plc)));
                Assert.Empty(SystemInstances.ObjectMgr.GetAllObjects(project.Handle, new[] { "Device", CH.GeneralAxisPool_Name }));
                Assert.Empty(loader.GetSystemPlaceholderLibraries(project.Handle, ApplicationOf(project)));
            }
        }

        [Fact]
        public void BatchCommandsReportMissingArgumentsAndDevicesWithoutSoftMotion()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                // The 16A9 0007 controller is already a motion controller, and a device of vendor
                // 1 cannot have SoftMotion at all.
                Assert.Equal(ESoftMotionPLCStatus.MotionPLC, SoftMotionPLCSettings.GetStatus((IDeviceObject5)MainWindowTests.AddDevice(project, 4102, "16A9 0007")));
                Assert.Equal(ESoftMotionPLCStatus.Disabled, SoftMotionPLCSettings.GetStatus(new HostDeviceObject(new HostDeviceIdentification(1, "0000 0000", "1.0.0.0"))));
                // Each failing call logs one error and throws nothing. The three calls are: no
                // arguments, a disable on a device not in the Enabled state, and a device name
                // that does not exist.
                new EnableSoftMotionCommand().ExecuteBatch(new string[0]);
                new DisableSoftMotionCommand().ExecuteBatch(new[] { "Device" });
                new EnableSoftMotionCommand().ExecuteBatch(new[] { "NoSuchDevice" });
                Assert.Equal(new[] { Strings.Err_EnableSM_InvalidArgs, Strings.Err_DisableSM_Failed, Strings.Err_EnableSM_Failed },
                    SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance).Where(m => m.Severity == Severity.Error).Select(m => m.Text).Reverse().Take(3).Reverse());
            }
        }

        [Fact]
        public void AddingADriveBelowAPlcSwitchesSoftMotionOn()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                IDeviceObject plc = AddPlc(project);
                Assert.Equal(ESoftMotionPLCStatus.Possible, SoftMotionPLCSettings.GetStatus(Read(plc)));
                // Adding a 1027 / 16A9 0009 drive below the controller switches SoftMotion on
                // without any command.
                SystemInstances.ObjectMgr.AddObject(project.Handle, plc.MetaObject.ObjectGuid, Guid.NewGuid(), new HostDeviceObject(new HostDeviceIdentification(1027, "16A9 0009", "1.0.0.0")), "Axis", -1);
                Assert.Equal(ESoftMotionPLCStatus.Enabled, SoftMotionPLCSettings.GetStatus(Read(plc)));
            }
        }
    }
}
