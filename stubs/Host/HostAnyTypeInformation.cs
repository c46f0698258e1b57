// Stand-in for the host IDE platform: finds a registered plug-in type in the component manager's cache.
using System;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostAnyTypeInformation : IAnyTypeInformation
    {
        public Type GetType(Guid typeGuid)
        {
            return ComponentManager.Singleton.PlugInCache.GetType(typeGuid);
        }
    }
}
