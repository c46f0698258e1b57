// Stand-in for the host IDE platform: the kind of request the device catalogue serves.

namespace _3S.ElreVia.DeviceObject
{
    public enum AddDeviceContext
    {
        Append,
        Insert,
        Plug,
        Update,
        Select,
        Second,
        SelectSlot
    }
}
