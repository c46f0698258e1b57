// Stand-in for the host IDE platform: hands out new instances of one plug-in type.
using System;

namespace _3S.ElreVia.Core.ComponentModel
{
    public interface ISingleInstanceProvider<T>
    {
        Guid TypeGuid { get; }

        T Create();
    }
}
