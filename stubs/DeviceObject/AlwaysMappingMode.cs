// Stand-in for the host IDE platform: when the PLC's I/O variables are updated.

namespace _3S.ElreVia.DeviceObject
{
    public enum AlwaysMappingMode
    {
        OnlyIfUnused,
        AlwaysInBusCycle
    }
}
