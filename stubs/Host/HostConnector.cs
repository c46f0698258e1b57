// Stand-in for the host IDE platform: a connector of a device object as its device description gives it: id, module type, role, interface, the only devices it takes (if any) and its host parameters.
using System;
using System.Linq;
using System.Xml.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostConnector : IConnector11, IConnector8, IConnector3, IIoModule, IIoModuleEditorHelper
    {
        private readonly IDeviceObject device;

        public HostConnector(IDeviceObject device, XElement description)
        {
            this.device = device;
            ConnectorId = (int)description.Attribute("id");
            ModuleType = (int)description.Attribute("moduleType");
            ConnectorRole = (ConnectorRole)Enum.Parse(typeof(ConnectorRole), (string)description.Attribute("role"));
            Interface = (string)description.Attribute("interface");
            AllowOnlyDevices = description.Elements("AllowOnly").Select(a => (IDeviceIdentification)new DeviceIdentification((int)a.Attribute("type"), (string)a.Attribute("id"), string.Empty)).ToArray();
            HostParameterSet = new HostParameterSet(description.Elements("Parameter").Select(p => new HostParameter(p)));
        }

        public int ConnectorId { get; }

        public int ModuleType { get; }

        public ConnectorRole ConnectorRole { get; }

        public string Interface { get; }

        public string VisibleInterfaceName => Interface;

        public IParameterSet HostParameterSet { get; }

        public IDeviceIdentification[] AllowOnlyDevices { get; }

        public string[] AdditionalInterfaces => new string[0];

        public bool AlwaysMapping { get; set; }

        public AlwaysMappingMode AlwaysMappingMode { get; set; }

        public IDriverInfo2 DriverInfo => (device as IDeviceObject2)?.DriverInfo as IDriverInfo2;

        public IDeviceObject GetDeviceObject()
        {
            return device;
        }

        /// <summary>The device a child connector hangs under; a parent connector's own device.</summary>
        public IDeviceObject GetHost()
        {
            if (ConnectorRole == ConnectorRole.Parent || device.MetaObject == null || device.MetaObject.ParentObjectGuid == Guid.Empty)
            {
                return device;
            }
            return SystemInstances.ObjectMgr.GetObjectToRead(device.MetaObject.ProjectHandle, device.MetaObject.ParentObjectGuid).Object as IDeviceObject;
        }

        public IIoModuleIterator CreateModuleIterator()
        {
            return new HostIoModuleIterator(this);
        }

        public IIoModuleEditorHelper CreateEditorHelper()
        {
            return this;
        }

        /// <summary>Stores the edited device, as the device editor does after editing a module.</summary>
        public void Save(bool bCommit, object editor)
        {
            if (device.MetaObject != null)
            {
                SystemInstances.ObjectMgr.SetObject(SystemInstances.ObjectMgr.GetObjectToModify(device.MetaObject.ProjectHandle, device.MetaObject.ObjectGuid), bCommit, editor);
            }
        }

        /// <summary>The parent connector of the host device that this child connector plugs into, or this connector.</summary>
        public IConnector GetConnector(bool bParent)
        {
            return bParent ? GetHost()?.Connectors.OfType<IConnector>().FirstOrDefault(c => c.ConnectorRole == ConnectorRole.Parent && c.Interface == Interface) : this;
        }
    }
}
