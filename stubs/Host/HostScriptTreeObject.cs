// Stand-in for the host IDE platform: a project (empty guid) or one of its objects as a script sees it: name, children, find, create_child, and the members the registered object extenders add.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ScriptEngine;
using _3S.ElreVia.ScriptEngine.BasicFunctionality;

namespace _3S.ElreVia.Host
{
    public class HostScriptTreeObject : IScriptTreeObject, IExtendedObject<IScriptObject>
    {
        private readonly HostScriptExecutor executor;

        internal HostScriptTreeObject(HostScriptExecutor executor, int nProjectHandle, Guid objectGuid)
        {
            this.executor = executor;
            handle = nProjectHandle;
            guid = objectGuid;
        }

        public int handle { get; }

        public Guid guid { get; }

        public IScriptObject BaseObject => this;

        public string name => guid == Guid.Empty ? SystemInstances.Engine.Projects.GetProjectByHandle(handle).ProjectName : SystemInstances.ObjectMgr.GetMetaObjectStub(handle, guid).Name;

        public IList<HostScriptTreeObject> get_children()
        {
            IEnumerable<Guid> children = guid == Guid.Empty
                ? SystemInstances.ObjectMgr.GetAllObjects(handle).Where(g => SystemInstances.ObjectMgr.GetMetaObjectStub(handle, g).ParentObjectGuid == Guid.Empty)
                : SystemInstances.ObjectMgr.GetMetaObjectStub(handle, guid).SubObjectGuids;
            return children.Select(g => new HostScriptTreeObject(executor, handle, g)).ToList();
        }

        /// <summary>
        /// The objects below this one with the name, at any depth.
        /// </summary>
        public IList<HostScriptTreeObject> find(string stName)
        {
            return get_children().SelectMany(child => (string.Equals(child.name, stName, StringComparison.OrdinalIgnoreCase) ? new[] { child } : new HostScriptTreeObject[0]).Concat(child.find(stName))).ToList();
        }

        /// <summary>
        /// Adds an object below this one: made by the registered object factory of the type Guid
        /// with the factory's arguments, or the registered object type itself.
        /// </summary>
        public HostScriptTreeObject create_child(string stName, string stTypeGuid, params string[] arguments)
        {
            object created = ComponentManager.Singleton.CreateInstance(new Guid(stTypeGuid));
            var factory = created as IObjectFactory;
            Guid objectGuid = SystemInstances.ObjectMgr.AddObject(handle, guid, Guid.NewGuid(), factory?.Create(arguments) ?? (IObject)created, stName, -1);
            factory?.ObjectCreated(handle, objectGuid);
            return new HostScriptTreeObject(executor, handle, objectGuid);
        }

        /// <summary>
        /// Python asks this for a member the object does not have: the first extension that has it gives it.
        /// </summary>
        [SpecialName]
        public object GetBoundMember(string stMember)
        {
            foreach (IObjectExtender extender in ComponentManager.Singleton.CreateInstances<IObjectExtender>().Where(e => e.ExtendableTypes.Any(t => t.IsAssignableFrom(typeof(HostScriptTreeObject)))))
            {
                foreach (object extension in extender.GetExtensions<IScriptObject>(this))
                {
                    if (executor.Python.Operations.TryGetMember(extension, stMember, out object member))
                        return member;
                }
            }
            throw new MissingMemberException(GetType().Name, stMember);
        }
    }
}
