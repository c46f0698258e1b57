// Stand-in for the host IDE platform: finds the object factories registered in the program folder.
using System;
using System.Linq;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostObjectFactoryManager : IObjectFactoryManager
    {
        public IObjectFactory GetFactory(Guid factoryGuid)
        {
            return ComponentManager.Singleton.TryCreateInstance<IObjectFactory>(factoryGuid);
        }

        public IObjectFactory[] GetFactories(Type objectType)
        {
            return ComponentManager.Singleton.CreateInstances<IObjectFactory>().Where(f => f.ObjectType != null && f.ObjectType.IsAssignableFrom(objectType)).ToArray();
        }
    }
}
