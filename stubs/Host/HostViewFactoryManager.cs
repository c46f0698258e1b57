// Stand-in for the host IDE platform: finds the registered editor view factories for an object type, as the selectors edit the list; a properties page factory is never the default editor.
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
            return GetEditorViewFactories(objectType, embeddedObjectTypes).FirstOrDefault(g => !(GetEditorViewFactory(g) is IPropertiesEditorViewFactory));
        }

        public Guid[] GetEditorViewFactories(Type objectType, Type[] embeddedObjectTypes)
        {
            if (objectType == null)
            {
                return new Guid[0];
            }
            var factoryGuids = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IEditorViewFactory).FullName, null)
                .Where(g => GetEditorViewFactory(g).AcceptsObjectType(objectType, embeddedObjectTypes ?? new Type[0]))
                .Concat(ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IModalEditorViewFactory).FullName, null)
                .Where(g => ComponentManager.Singleton.CreateInstance<IModalEditorViewFactory>(g).AcceptsObjectType(objectType, embeddedObjectTypes ?? new Type[0])))
                .ToList();
            foreach (ICustomizedEditorViewFactorySelector selector in ComponentManager.Singleton.CreateInstances<ICustomizedEditorViewFactorySelector>())
            {
                selector.EditEditorViewFactoryList(factoryGuids, objectType, embeddedObjectTypes);
            }
            return factoryGuids.ToArray();
        }

        public IEditorViewFactory GetEditorViewFactory(Guid factoryGuid)
        {
            return ComponentManager.Singleton.TryCreateInstance<IEditorViewFactory>(factoryGuid);
        }
    }
}
