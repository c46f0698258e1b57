// Stand-in for the host IDE platform: an object being pasted into a project: a copy of a copied object under a new Guid, with the copies of its sub-objects.
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostPastedObject : IPastedObject
    {
        internal HostPastedObject(Guid oldObjectGuid, Guid parentSVNodeGuid, string stName, IObject obj, IEnumerable<HostPastedObject> children)
        {
            OldObjectGuid = oldObjectGuid;
            ParentSVNodeGuid = parentSVNodeGuid;
            Name = stName;
            Object = (IObject)HostProjectFile.DeepCopy(obj);
            Children = children.ToList();
        }

        public Guid ObjectGuid { get; private set; }

        public Guid ParentSVNodeGuid { get; }

        public string Name { get; }

        public IObject Object { get; }

        public Guid OldObjectGuid { get; }

        internal List<HostPastedObject> Children { get; }

        /// <summary>A new copy below the given node, its sub-objects below it.</summary>
        internal HostPastedObject Fresh(Guid parentSVNodeGuid)
        {
            var fresh = new HostPastedObject(OldObjectGuid, parentSVNodeGuid, Name, Object, new HostPastedObject[0]) { ObjectGuid = Guid.NewGuid() };
            fresh.Children.AddRange(Children.Select(c => c.Fresh(fresh.ObjectGuid)));
            return fresh;
        }
    }
}
