// Stand-in for the host IDE platform: a connector of a device, version 11.

namespace _3S.ElreVia.DeviceObject
{
    public interface IConnector11 : IConnector10
    {
        AlwaysMappingMode AlwaysMappingMode { get; set; }
    }
}
