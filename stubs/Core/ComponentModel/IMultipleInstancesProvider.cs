// Stand-in for the host IDE platform: creates one instance of every registered plug-in of a type.
using System.Collections.Generic;

namespace _3S.ElreVia.Core.ComponentModel
{
    public interface IMultipleInstancesProvider<T>
    {
        IEnumerable<T> Create();
    }
}
