// Stand-in for the host IDE platform: whether a device parameter is an I/O channel, and of which direction.

namespace _3S.ElreVia.DeviceObject
{
    public enum ChannelType
    {
        None = 0,
        Default = 0,
    }
}
