// Stand-in for the host IDE platform: a node of a structured view (a navigator tree) of a project.
using System;
using System.IO;

namespace _3S.ElreVia.Core.Objects
{
    public interface ISVNode
    {
        int ProjectHandle { get; }
        Guid ObjectGuid { get; }
        string Name { get; }
        Type ObjectType { get; }
        bool IsFolder { get; }
        ISVNode Parent { get; }
        ISVNode[] Children { get; }
        IMetaObject GetObjectToRead();
        IMetaObjectStub GetMetaObjectStub();
        void AddObject(Guid objectGuid, IObject obj, string stName, int nIndex);
        void MoveObject(ISVNode newParent, int nIndex = -1);

        int ChildCount { get; }
        void CopyToStream(Stream stream);
    }
}
