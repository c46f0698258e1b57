// Stand-in for the host IDE platform: the device manager: filtered device sets over the primary project's devices; the stand-in has no Update Device command, so no device update is ever announced.
using System;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{2F6C9E13-7A58-4B0D-8E21-C4D95B3A7E60}"), SystemInterface("_3S.ElreVia.DeviceObject.IDeviceManager")]
    public class HostDeviceManager : IDeviceManager
    {
        public event EventHandler<DeviceCancelEventArgs> DeviceUpdating;

        public event EventHandler<DeviceEventArgs> DeviceUpdated;

        public IDeviceManagerBuffer CreateDeviceBuffer(Predicate<IDeviceManagerInfo> filter)
        {
            return new HostDeviceManagerBuffer(() =>
            {
                IProject project = SystemInstances.Engine.Projects.PrimaryProject;
                if (project == null)
                {
                    return new Guid[0];
                }
                return SystemInstances.ObjectMgr.GetAllObjects(project.Handle)
                    .Where(g => SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, g).Object is IDeviceObject device && filter(new HostDeviceManagerInfo(device)))
                    .ToArray();
            });
        }
    }
}
