// Stand-in for the host IDE platform: a connector of a device, version 7.

namespace _3S.ElreVia.DeviceObject
{
    public interface IConnector7 : IConnector6
    {
        string[] AdditionalInterfaces { get; }
    }
}
