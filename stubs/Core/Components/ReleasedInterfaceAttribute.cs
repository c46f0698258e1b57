// Stand-in for the host IDE platform: marks an interface as released (its members are fixed).
using System;

namespace _3S.ElreVia.Core.Components
{
    [AttributeUsage(AttributeTargets.Interface)]
    public class ReleasedInterfaceAttribute : Attribute
    {
    }
}
