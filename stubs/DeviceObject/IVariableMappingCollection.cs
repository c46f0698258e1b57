// Stand-in for the host IDE platform: the variables mapped to a channel.
using System.Collections;

namespace _3S.ElreVia.DeviceObject
{
    public interface IVariableMappingCollection : IEnumerable
    {
        int Count { get; }
    }
}
