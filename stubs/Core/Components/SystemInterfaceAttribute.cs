// Stand-in for the host IDE platform: marks a plug-in class as a system instance, created once at start.
using System;

namespace _3S.ElreVia.Core.Components
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false)]
    public class SystemInterfaceAttribute : Attribute
    {
        public SystemInterfaceAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
