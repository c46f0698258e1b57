// Stand-in for the host IDE platform: creates a registered plug-in of a type by its type Guid.
using System;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostAnyInstanceProvider<T> : IAnyInstanceProvider<T>
    {
        public T Create(Guid typeGuid)
        {
            return ComponentManager.Singleton.CreateInstance<T>(typeGuid);
        }
    }
}
