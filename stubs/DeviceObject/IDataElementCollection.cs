// Stand-in for the host IDE platform: the sub-elements of a device parameter element, in order.
using System.Collections;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDataElementCollection : IEnumerable
    {
        int Count { get; }

        IDataElement this[int nIndex] { get; }

        IDataElement this[string stIdentifier] { get; }
    }
}
