// Stand-in for the host IDE platform: a device object: the identification it was created with and the connectors of its device description (none for a device that no installed description knows); never in simulation.
using System.Linq;
using System.Xml.Linq;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDeviceObject : IDeviceObject15, IDeviceObject2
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

        public bool SimulationMode => false;
    }
}
