// Stand-in for the host IDE platform: what the device manager knows of one device.
using System.Collections.Generic;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceManagerInfo
    {
        IList<IConnector> FindConnectors(int nModuleType, ConnectorRole role);
    }
}
