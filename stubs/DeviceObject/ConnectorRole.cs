// Stand-in for the host IDE platform: the role of a connector (parent or child).

namespace _3S.ElreVia.DeviceObject
{
    public enum ConnectorRole
    {
        Parent,
        Child,
        childConnector = Child
    }
}
