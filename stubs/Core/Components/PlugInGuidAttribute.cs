// Stand-in for the host IDE platform: the plug-in identity of an assembly.
using System;
using System.Reflection;

namespace _3S.ElreVia.Core.Components
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class PlugInGuidAttribute : Attribute
    {
        public PlugInGuidAttribute(string stGuid)
        {
            Guid = new Guid(stGuid);
        }

        public Guid Guid { get; }

        public static PlugInGuidAttribute FromAssembly(Assembly assembly)
        {
            return (PlugInGuidAttribute)GetCustomAttribute(assembly, typeof(PlugInGuidAttribute));
        }
    }
}
