// Stand-in for the host IDE platform: a provider that creates one instance of every registered plug-in of a type.
using System.Collections.Generic;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostMultipleInstancesProvider<T> : IMultipleInstancesProvider<T>, ISharedMultipleInstancesProvider<T>
    {
        private IEnumerable<T> value;

        public IEnumerable<T> Value => value ?? (value = Create());

        public IEnumerable<T> Create()
        {
            return ComponentManager.Singleton.CreateInstances<T>();
        }
    }
}
