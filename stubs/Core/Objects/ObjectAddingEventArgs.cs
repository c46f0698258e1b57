// Stand-in for the host IDE platform: asks whether an object is added to a project.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class ObjectAddingEventArgs : ObjectCancelEventArgs
    {
        public ObjectAddingEventArgs(int nProjectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string stName)
            : base(nProjectHandle, objectGuid)
        {
            ParentObjectGuid = parentObjectGuid;
            Object = obj;
            Name = stName;
        }

        public Guid ParentObjectGuid { get; }

        public IObject Object { get; }

        public string Name { get; }
    }
}
