/*
 * Wraps a connector so the I/O tree can be walked up and down. Parent and Children are worked out
 * again on each read from the device object and the project's object manager. Each read builds new
 * wrappers, so two reads never give the same wrapper object. Parent and child connectors of one
 * device link to each other directly. Links between devices go through the project tree and
 * require matching interfaces.
 */
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// A connector as a node of the I/O tree: a device's child connector is the parent of that
    /// device's parent connectors, and a parent connector is the parent of the child connectors of
    /// the devices below the device that plug into its interface.
    /// </summary>
    class IoPronnector
    {
        public IoPronnector(IConnector connector)
        {
            Connector = connector;
        }

        public IConnector Connector { get; }

        /// <summary>
        /// For a parent connector, the parent is its own device's first child connector. For a
        /// child connector, it is the parent device's parent connector with the same interface. The
        /// result is null at the top or when nothing matches.
        /// </summary>
        public IoPronnector Parent
        {
            get
            {
                IDeviceObject device = Connector.GetDeviceObject();
                if (Connector.ConnectorRole == ConnectorRole.Parent)
                    return Wrap(device.Connectors.FirstOrDefault(c => c.ConnectorRole == ConnectorRole.Child));
                IMetaObject mo = device.MetaObject;
                // An empty parent guid means the device sits at the top of the project tree, so
                // there is no parent.
                if (mo == null || mo.ParentObjectGuid == System.Guid.Empty)
                    return null;
                var parentDevice = APEnvironment.ObjectMgr.GetObjectToRead(mo.ProjectHandle, mo.ParentObjectGuid).Object as IDeviceObject;
                return Wrap(parentDevice?.Connectors.FirstOrDefault(c => c.ConnectorRole == ConnectorRole.Parent && c.Interface == Connector.Interface));
            }
        }

        public IEnumerable<IoPronnector> Children
        {
            get
            {
                IDeviceObject device = Connector.GetDeviceObject();
                // A child connector's children are all the parent connectors of its own device.
                if (Connector.ConnectorRole == ConnectorRole.Child)
                    return device.Connectors.Where(c => c.ConnectorRole == ConnectorRole.Parent).Select(Wrap).ToList();
                IMetaObject mo = device.MetaObject;
                if (mo == null)
                    return Enumerable.Empty<IoPronnector>();
                // Sub-objects that are not devices are dropped. ToList makes the result a snapshot
                // taken at the time of the read.
                return mo.SubObjectGuids
                    .Select(gd => APEnvironment.ObjectMgr.GetObjectToRead(mo.ProjectHandle, gd).Object as IDeviceObject)
                    .Where(child => child != null)
                    .SelectMany(child => child.Connectors.Where(c => c.ConnectorRole == ConnectorRole.Child && c.Interface == Connector.Interface))
                    .Select(Wrap)
                    .ToList();
            }
        }

        /// <summary>
        /// A missed FirstOrDefault passes through as null instead of becoming a wrapper around
        /// null.
        /// </summary>
        private static IoPronnector Wrap(IConnector connector)
        {
            return connector == null ? null : new IoPronnector(connector);
        }
    }
}
