// Stand-in for the host IDE platform: one object held in memory by the stand-in's object manager.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostMetaObject : IMetaObject, IMetaObjectStub
    {
        internal readonly List<Guid> subObjects = new List<Guid>();

        private Dictionary<Guid, object> properties = new Dictionary<Guid, object>();

        internal HostMetaObject(int nProjectHandle, Guid objectGuid, Guid parentObjectGuid, string stName, IObject obj)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
            ParentObjectGuid = parentObjectGuid;
            Name = stName;
            Object = obj;
        }

        public int ProjectHandle { get; }

        public Guid ObjectGuid { get; }

        public Guid ParentObjectGuid { get; internal set; }

        internal Guid NodeParentGuid { get; set; }

        public string Name { get; internal set; }

        public IObject Object { get; internal set; }

        public Type ObjectType => Object?.GetType();

        public Type[] EmbeddedObjectTypes => new Type[0];

        public Guid[] SubObjectGuids => subObjects.ToArray();

        public bool IsToModify { get; internal set; }

        public object GetProperty(Guid propertyGuid)
        {
            object property;
            return properties.TryGetValue(propertyGuid, out property) ? property : null;
        }

        public void AddProperty(Guid propertyGuid, object property)
        {
            properties[propertyGuid] = property;
        }

        public object Clone()
        {
            return Copy(IsToModify);
        }

        internal HostMetaObject Copy(bool toModify)
        {
            var copy = new HostMetaObject(ProjectHandle, ObjectGuid, ParentObjectGuid, Name, Object) { IsToModify = toModify, NodeParentGuid = NodeParentGuid, properties = properties };
            copy.subObjects.AddRange(subObjects);
            return copy;
        }
    }
}
