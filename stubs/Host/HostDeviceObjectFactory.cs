// Stand-in for the host IDE platform: creates device objects from type, id, version and module id; a new device gets what its device description brings: a programmable device its Plc Logic, and the child devices it names.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{84d12aa5-3225-473b-9df6-18af40889bdf}")]
    public class HostDeviceObjectFactory : IDeviceObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => "Device";

        public Type ObjectType => typeof(HostDeviceObject);

        public IObject Create(params string[] arguments)
        {
            int type = int.Parse(arguments[0]);
            return new HostDeviceObject(arguments.Length > 3 && !string.IsNullOrEmpty(arguments[3])
                ? new HostModuleIdentification(type, arguments[1], arguments[2], arguments[3])
                : new HostDeviceIdentification(type, arguments[1], arguments[2]));
        }

        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
            HostDeviceDescription description = (SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, objectGuid).Object as HostDeviceObject)?.Description;
            if (description == null)
            {
                return;
            }
            if (description.HasPlcLogic)
            {
                SystemInstances.ObjectMgr.AddObject(nProjectHandle, objectGuid, Guid.NewGuid(), new HostPlcLogicObjectFactory().Create(), "Plc Logic", -1);
            }
            foreach (XElement child in description.Element.Elements("Child"))
            {
                IObject device = Create((string)child.Attribute("type"), (string)child.Attribute("id"), (string)child.Attribute("version"));
                ObjectCreated(nProjectHandle, SystemInstances.ObjectMgr.AddObject(nProjectHandle, objectGuid, Guid.NewGuid(), device, (string)child.Attribute("name"), -1));
            }
        }

        public Icon SmallIcon => null;

        public string ObjectBaseName => Name;

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        public bool AcceptsParentObject(IObject parentObject)
        {
            // Devices are added by Add Device, from a device identification, not offered by Add Object.
            return false;
        }
    }
}
