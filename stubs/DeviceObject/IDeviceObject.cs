// Stand-in for the host IDE platform: a device object of a project.
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject : IObject
    {
        IDeviceIdentification DeviceIdentification { get; }
        IConnectorCollection Connectors { get; }
        bool Disable { get; }
        ICommunicationSettings CommunicationSettings { get; }

        IDeviceInfo DeviceInfo { get; }
        string[] GetPossibleInterfacesForInsert(int nInsertPosition);
        object Clone();
    }
}
