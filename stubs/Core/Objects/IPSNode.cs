// Stand-in for the host IDE platform: a node of the project structure: an object and its place in the tree.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IPSNode
    {
        int ProjectHandle { get; }

        Guid ObjectGuid { get; }

        Type ObjectType { get; }

        IPSNode ParentNode { get; }

        IPSNode[] GetNodes();
    }
}
