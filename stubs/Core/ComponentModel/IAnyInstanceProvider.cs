// Stand-in for the host IDE platform: creates an instance of any registered plug-in of a type, chosen by its type Guid.
using System;

namespace _3S.ElreVia.Core.ComponentModel
{
    public interface IAnyInstanceProvider<T>
    {
        T Create(Guid typeGuid);
    }
}
