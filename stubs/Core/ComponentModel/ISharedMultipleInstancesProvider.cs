// Stand-in for the host IDE platform: hands out the shared instances of every registered plug-in of a type.
using System.Collections.Generic;

namespace _3S.ElreVia.Core.ComponentModel
{
    public interface ISharedMultipleInstancesProvider<T>
    {
        IEnumerable<T> Value { get; }
    }
}
