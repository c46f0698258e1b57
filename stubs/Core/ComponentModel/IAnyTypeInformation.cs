// Stand-in for the host IDE platform: finds the registered plug-in type of a type Guid.
using System;

namespace _3S.ElreVia.Core.ComponentModel
{
    public interface IAnyTypeInformation
    {
        Type GetType(Guid typeGuid);
    }
}
