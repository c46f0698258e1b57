// Stand-in for the host IDE platform: an element of a device parameter (second version of the interface).

namespace _3S.ElreVia.DeviceObject
{
    public interface IDataElement2 : IDataElement
    {
        IEnumerationValue EnumerationValue { get; }
    }
}
