// Stand-in for the host IDE platform: finds the registered editor view factories for an object type.
using System;
using System.Linq;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    public class HostViewFactoryManager : IViewFactoryManager
    {
        public Guid GetDefaultEditorViewFactory(Type objectType, Type[] embeddedObjectTypes)
        {
            return GetEditorViewFactories(objectType, embeddedObjectTypes).FirstOrDefault();
        }

        public Guid[] GetEditorViewFactories(Type objectType, Type[] embeddedObjectTypes)
        {
            if (objectType == null)
            {
                return new Guid[0];
            }
            return ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IEditorViewFactory).FullName, null)
                .Where(g => GetEditorViewFactory(g).AcceptsObjectType(objectType, embeddedObjectTypes ?? new Type[0]))
                .ToArray();
        }

        public IEditorViewFactory GetEditorViewFactory(Guid factoryGuid)
        {
            return ComponentManager.Singleton.TryCreateInstance<IEditorViewFactory>(factoryGuid);
        }
    }
}
