// Stand-in for the host IDE platform: a device catalogue filter for the child connectors of some interfaces; the stand-in's descriptions carry no connectors, so it matches none.
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostChildConnectorFilter : IDeviceCatalogueFilter
    {
        public HostChildConnectorFilter(string[] interfaces)
        {
            Interfaces = interfaces;
        }

        public string[] Interfaces { get; }

        public bool Match(IDeviceDescription device)
        {
            return false;
        }
    }
}
