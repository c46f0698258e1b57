// Stand-in for the host IDE platform: a device object: the identification it was created with, never in simulation.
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
        }

        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;

        public IDeviceIdentification DeviceIdentification { get; }

        public IDeviceIdentification DeviceIdentificationNoSimulation => DeviceIdentification;

        public IConnectorCollection Connectors { get; } = new HostConnectorCollection();

        public bool Disable => false;

        public IDeviceInfo DeviceInfo => null;

        public string[] GetPossibleInterfacesForInsert(int nInsertPosition)
        {
            return new string[0];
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
