// Stand-in for the host IDE platform: the type, id and version that identify a device description.

namespace _3S.ElreVia.Core.Device
{
    public interface IDeviceIdentification
    {
        int Type { get; }
        string Id { get; }
        string Version { get; }
    }
}
