// Stand-in for the host IDE platform: hands out the system instance of a type (or the engine's message service), or else one shared instance of its first registered plug-in.
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostSharedSingleInstanceProvider<T> : ISharedSingleInstanceProvider<T> where T : class
    {
        private T value;

        public T Value => ComponentManager.Singleton.InstanceFactory.GetSystemInstance<T>() ?? SystemInstances.Engine?.MessageService as T ?? value ?? (value = new HostSingleInstanceProvider<T>().Create());
    }
}
