// Stand-in for the host IDE platform: a connector of a device, version 6.

namespace _3S.ElreVia.DeviceObject
{
    public interface IConnector6 : IConnector5
    {
        bool AlwaysMapping { get; set; }
    }
}
