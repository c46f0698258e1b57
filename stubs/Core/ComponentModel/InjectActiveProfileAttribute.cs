// Stand-in for the host IDE platform: marks a property that receives the active profile's information.
using System;

namespace _3S.ElreVia.Core.ComponentModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public class InjectActiveProfileAttribute : Attribute
    {
    }
}
