// Stand-in for the host IDE platform: a node of the project structure: an object of the object manager as it stood when the node was taken.
using System;
using System.Linq;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostPSNode : IPSNode2
    {
        private readonly HostObjectManager objectManager;
        private readonly Guid parentGuid;

        internal HostPSNode(HostObjectManager objectManager, HostMetaObject metaObject)
        {
            this.objectManager = objectManager;
            ProjectHandle = metaObject.ProjectHandle;
            ObjectGuid = metaObject.ObjectGuid;
            ObjectType = metaObject.ObjectType;
            parentGuid = metaObject.NodeParentGuid;
        }

        public int ProjectHandle { get; }

        public Guid ObjectGuid { get; }

        public Type ObjectType { get; }

        public IPSNode ParentNode => parentGuid == Guid.Empty || !objectManager.ExistsObject(ProjectHandle, parentGuid) ? null : objectManager.GetNode(ProjectHandle, parentGuid);

        public IPSNode[] GetNodes()
        {
            return objectManager.GetMetaObjectStub(ProjectHandle, ObjectGuid).SubObjectGuids.Select(g => objectManager.GetNode(ProjectHandle, g)).ToArray();
        }

        public void PasteFromStream(IPSObjectStream stream, EventHandler prePaste, EventHandler<PSPasteConflictEventArgs> conflict, EventHandler<PSPasteSkipEventArgs> skipped)
        {
            throw new NotSupportedException("The stand-in cannot paste objects from a project archive.");
        }

        public override bool Equals(object obj)
        {
            return obj is HostPSNode node && node.ProjectHandle == ProjectHandle && node.ObjectGuid == ObjectGuid;
        }

        public override int GetHashCode()
        {
            return ObjectGuid.GetHashCode() ^ ProjectHandle;
        }
    }
}
