// Stand-in for the host IDE platform: what the device manager tells of one device: its connectors.
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDeviceManagerInfo : IDeviceManagerInfo
    {
        private readonly IDeviceObject device;

        public HostDeviceManagerInfo(IDeviceObject device)
        {
            this.device = device;
        }

        public IList<IConnector> FindConnectors(int nModuleType, ConnectorRole role)
        {
            return device.Connectors.Cast<IConnector>().Where(c => c.ModuleType == nModuleType && c.ConnectorRole == role).ToList();
        }
    }
}
