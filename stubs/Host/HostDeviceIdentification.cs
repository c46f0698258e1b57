// Stand-in for the host IDE platform: the type, id and version a device object was created with.
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.Host
{
    public class HostDeviceIdentification : IDeviceIdentification
    {
        public HostDeviceIdentification(int type, string id, string version)
        {
            Type = type;
            Id = id;
            Version = version;
        }

        public int Type { get; }

        public string Id { get; }

        public string Version { get; }
    }
}
