// Stand-in for the host IDE platform: walks the I/O modules below a parent connector: the child connectors of the devices under its device that plug into it.
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostIoModuleIterator : IIoModuleIterator
    {
        private readonly IConnector parent;

        public HostIoModuleIterator(IConnector parent)
        {
            this.parent = parent;
        }

        public IIoModule Current { get; private set; }

        public bool MoveToFirstChild()
        {
            var meta = parent.GetDeviceObject().MetaObject;
            Current = meta?.SubObjectGuids
                .Select(g => SystemInstances.ObjectMgr.GetObjectToRead(meta.ProjectHandle, g).Object as IDeviceObject)
                .Where(d => d != null)
                .SelectMany(d => d.Connectors.OfType<IConnector>())
                .FirstOrDefault(c => c.ConnectorRole == ConnectorRole.Child && c.Interface == parent.Interface) as IIoModule;
            return Current != null;
        }
    }
}
