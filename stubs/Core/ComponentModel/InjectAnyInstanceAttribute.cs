// Stand-in for the host IDE platform: marks a property that receives a provider that creates any registered plug-in of a type by its type Guid.
using System;

namespace _3S.ElreVia.Core.ComponentModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public class InjectAnyInstanceAttribute : Attribute
    {
    }
}
