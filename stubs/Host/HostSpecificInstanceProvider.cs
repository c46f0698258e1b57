// Stand-in for the host IDE platform: hands out instances of one plug-in class, given by its type Guid (a new one each time, or one shared).
using System;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostSpecificInstanceProvider<T> : ISingleInstanceProvider<T>, ISharedSingleInstanceProvider<T> where T : class
    {
        private T value;

        public HostSpecificInstanceProvider(Guid typeGuid)
        {
            TypeGuid = typeGuid;
        }

        public Guid TypeGuid { get; }

        public T Value => value ?? (value = Create());

        public T Create()
        {
            return ComponentManager.Singleton.TryCreateInstance<T>(TypeGuid);
        }
    }
}
