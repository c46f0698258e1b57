// Stand-in for the host IDE platform: Online > Simulation: switches the device of the active application into simulation or out of it.
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{10CEAF82-D304-40A0-86B6-B60FE55188DE}")]
    public class HostSimulationCommand : IToggleCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostOnlineCategory)).Guid;

        public string Name => "Simulation";

        public string Description => Name;

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => Device() != null;

        public string[] BatchCommand => new[] { "online", "simulation" };

        public bool Checked => (Device()?.Object as HostDeviceObject)?.SimulationMode ?? false;

        public bool RadioCheck => false;

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        // Whether the device is to be simulated: the opposite of what it is now.
        public string[] CreateBatchArguments()
        {
            return new[] { (!Checked).ToString() };
        }

        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null || arguments.Length != 1)
            {
                throw new BatchTooFewArgumentsException(BatchCommand, arguments?.Length ?? 0, 1);
            }
            IMetaObject device = SystemInstances.ObjectMgr.GetObjectToModify(Device() ?? throw new InvalidOperationException("The active application has no device."));
            ((HostDeviceObject)device.Object).SimulationMode = bool.Parse(arguments[0]);
            SystemInstances.ObjectMgr.SetObject(device, true);
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }

        // The device at the top of the active application's tree.
        private static IMetaObject Device()
        {
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            if (project == null || !SystemInstances.ObjectMgr.ExistsObject(project.Handle, project.ActiveApplication))
            {
                return null;
            }
            IMetaObject device = null;
            for (Guid guid = project.ActiveApplication; guid != Guid.Empty; guid = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid).ParentObjectGuid)
            {
                IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, guid);
                device = metaObject.Object is HostDeviceObject ? metaObject : device;
            }
            return device;
        }
    }
}
