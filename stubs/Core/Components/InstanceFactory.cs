// Stand-in for the host IDE platform: creates plug-in instances and keeps the one instance of each system interface.
using System;
using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.Core.Components
{
    public class InstanceFactory
    {
        private readonly ComponentManager manager;
        private readonly Dictionary<Type, object> systemInstances = new Dictionary<Type, object>();

        internal InstanceFactory(ComponentManager manager)
        {
            this.manager = manager;
        }

        internal IEnumerable<object> SystemInstances => systemInstances.Values;

        public T GetSystemInstance<T>() where T : class
        {
            object instance = systemInstances.Values.OfType<T>().FirstOrDefault();
            if (instance == null)
            {
                Type type = manager.SystemInstanceTypes.FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
                instance = type == null ? null : GetSystemInstance(type);
            }
            return (T)instance;
        }

        public bool IsSystemInstanceAvailable(string interfaceFullName)
        {
            return manager.SystemInstanceTypes.Any(t => t.GetInterfaces().Any(i => i.FullName == interfaceFullName));
        }

        internal object GetSystemInstance(Type type)
        {
            if (!systemInstances.TryGetValue(type, out object instance))
            {
                instance = Create(type);
                systemInstances[type] = instance;
            }
            return instance;
        }

        internal object Create(Type type)
        {
            return Activator.CreateInstance(type, true);
        }
    }
}
