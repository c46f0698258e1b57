// Stand-in for the host IDE platform: one value of an enumeration parameter.

namespace _3S.ElreVia.DeviceObject
{
    public interface IEnumerationValue
    {
        string VisibleName { get; }
    }
}
