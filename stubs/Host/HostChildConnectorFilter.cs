// Stand-in for the host IDE platform: a device catalogue filter for the devices that plug into connectors of some interfaces: those with a child connector of one of them.
using System.Linq;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostChildConnectorFilter : IDeviceCatalogueFilter
    {
        public HostChildConnectorFilter(string[] interfaces)
        {
            Interfaces = interfaces ?? new string[0];
        }

        public string[] Interfaces { get; }

        public bool Match(IDeviceDescription device)
        {
            return device is HostDeviceDescription description && description.ChildInterfaces.Any(Interfaces.Contains);
        }
    }
}
