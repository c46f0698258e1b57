// Stand-in for the host IDE platform: one node of the navigator tree: an object of the object manager.
using System;
using System.IO;
using System.Linq;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostSVNode : ISVNode
    {
        private readonly HostObjectManager objectManager;

        internal HostSVNode(HostObjectManager objectManager, int nProjectHandle, Guid objectGuid)
        {
            this.objectManager = objectManager;
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
        }

        public int ProjectHandle { get; }

        public Guid ObjectGuid { get; }

        public string Name => GetMetaObjectStub().Name;

        public Type ObjectType => GetMetaObjectStub().ObjectType;

        public bool IsFolder => typeof(IFolderObject).IsAssignableFrom(ObjectType);

        public ISVNode Parent
        {
            get
            {
                Guid parent = ((HostMetaObject)GetMetaObjectStub()).NodeParentGuid;
                return parent == Guid.Empty ? null : new HostSVNode(objectManager, ProjectHandle, parent);
            }
        }

        public ISVNode[] Children => GetMetaObjectStub().SubObjectGuids.Select(g => (ISVNode)new HostSVNode(objectManager, ProjectHandle, g)).ToArray();

        public int ChildCount => GetMetaObjectStub().SubObjectGuids.Length;

        public void CopyToStream(Stream stream)
        {
            throw new NotSupportedException("The stand-in cannot serialise objects to a stream.");
        }

        public IMetaObject GetObjectToRead()
        {
            return objectManager.GetObjectToRead(ProjectHandle, ObjectGuid);
        }

        public IMetaObjectStub GetMetaObjectStub()
        {
            return objectManager.GetMetaObjectStub(ProjectHandle, ObjectGuid);
        }

        public void AddObject(Guid objectGuid, IObject obj, string stName, int nIndex)
        {
            objectManager.AddObject(ProjectHandle, ObjectGuid, objectGuid, obj, stName, nIndex);
        }

        public void MoveObject(ISVNode newParent, int nIndex = -1)
        {
            objectManager.MoveObject(ProjectHandle, ObjectGuid, newParent.ObjectGuid, nIndex);
        }
    }
}
