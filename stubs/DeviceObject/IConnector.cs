// Stand-in for the host IDE platform: a connector of a device, with its host parameters.

namespace _3S.ElreVia.DeviceObject
{
    public interface IConnector
    {
        int ModuleType { get; }
        IParameterSet HostParameterSet { get; }

        IDeviceObject GetDeviceObject();

        int ConnectorId { get; }
        ConnectorRole ConnectorRole { get; }
        string Interface { get; }
        string VisibleInterfaceName { get; }
    }
}
