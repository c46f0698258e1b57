// Stand-in for the host IDE platform: the access a user or the device has to a device parameter.

namespace _3S.ElreVia.DeviceObject
{
    public enum AccessRight
    {
        None = 0,
        NONE = 0,
        Read = 1,
        Write = 2,
        ReadWrite = 3,
        atWrite = 3,
    }
}
