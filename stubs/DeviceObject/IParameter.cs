// Stand-in for the host IDE platform: a parameter of a device.

namespace _3S.ElreVia.DeviceObject
{
    public interface IParameter
    {
        string Value { get; set; }
        bool IsEnumeration { get; }
    }
}
