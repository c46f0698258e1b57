// Stand-in for the host IDE platform: marks a property that receives the plug-in type lookup by type Guid.
using System;

namespace _3S.ElreVia.Core.ComponentModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public class InjectAnyTypeInformationAttribute : Attribute
    {
    }
}
