// Stand-in for the host IDE platform: a device object: the identification it was created with and the connectors of its device description (none for a device that no installed description knows); a PLC's generic interface adds and removes connectors; in simulation while Online > Simulation says so.
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDeviceObject : IDeviceObject15, IDeviceObject2, IGenericInterfaceExtensionProvider
    {
        public HostDeviceObject(IDeviceIdentification deviceIdentification)
        {
            DeviceIdentification = deviceIdentification;
            Description = HostDeviceRepository.Find(deviceIdentification);
            Connectors = new HostConnectorCollection(Description == null
                ? Enumerable.Empty<IConnector>()
                : Description.Element.Elements("Connector").Select(c => new HostConnector(this, c)));
        }

        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;

        public IDeviceIdentification DeviceIdentification { get; }

        public IDeviceIdentification DeviceIdentificationNoSimulation => DeviceIdentification;

        /// <summary>The installed description the device was made from, or null.</summary>
        public HostDeviceDescription Description { get; }

        public IConnectorCollection Connectors { get; }

        public bool Disable => false;

        public IDeviceInfo DeviceInfo => Description?.DeviceInfo;

        /// <summary>The interfaces of the parent connectors, which take child devices.</summary>
        public string[] GetPossibleInterfacesForInsert(int nInsertPosition)
        {
            return Connectors.OfType<IConnector>().Where(c => c.ConnectorRole == ConnectorRole.Parent).Select(c => c.Interface).ToArray();
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public ICommunicationSettings CommunicationSettings { get; } = new HostCommunicationSettings();

        public IDriverInfo DriverInfo { get; } = new HostDriverInfo();

        public bool SimulationMode { get; internal set; }

        /// <summary>
        /// A PLC (a device with a Plc Logic) adds and removes connectors.
        /// </summary>
        public bool IsFunctionAvailable(string stFunctionName)
        {
            return Description != null && Description.HasPlcLogic && (stFunctionName == "AddConnector" || stFunctionName == "RemoveConnector");
        }

        /// <summary>
        /// AddConnector takes a Connector element (connectorId, moduleType, role, interface);
        /// RemoveConnector takes the connector id as input/value.
        /// </summary>
        public XmlDocument CallFunction(string stFunctionName, XmlDocument xmlDocument)
        {
            if (!IsFunctionAvailable(stFunctionName))
            {
                throw new NotSupportedException(stFunctionName + " is not available for this device.");
            }
            var connectors = (HostConnectorCollection)Connectors;
            XElement input = XElement.Parse(xmlDocument.OuterXml);
            if (stFunctionName == "AddConnector")
            {
                connectors.Add(new HostConnector(this, new XElement("Connector",
                    new XAttribute("id", (int)input.Attribute("connectorId")),
                    new XAttribute("moduleType", (int)input.Attribute("moduleType")),
                    new XAttribute("role", (string)input.Attribute("role") == "parent" ? "Parent" : "Child"),
                    new XAttribute("interface", (string)input.Attribute("interface")))));
            }
            else
            {
                connectors.Remove((int)input.Element("value"));
            }
            return null;
        }
    }
}
