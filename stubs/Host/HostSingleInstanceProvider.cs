// Stand-in for the host IDE platform: creates new instances of the first registered plug-in of a type.
using System;
using System.Linq;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostSingleInstanceProvider<T> : ISingleInstanceProvider<T>
    {
        public Guid TypeGuid => ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(T).FullName, null).FirstOrDefault();

        public T Create()
        {
            Guid typeGuid = TypeGuid;
            return typeGuid == Guid.Empty ? default(T) : ComponentManager.Singleton.CreateInstance<T>(typeGuid);
        }
    }
}
