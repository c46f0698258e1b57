// Stand-in for the host IDE platform: one library in the tree of a library manager.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.LibManObject
{
    public interface ILibManNode
    {
        Guid Id { get; }

        ILibManNode ParentNode { get; }

        ILibManNode RecursionNode { get; }

        IManagedLibrary ManagedLibrary { get; }

        IEnumerable<ILibManNode> ChildNodes { get; }
    }
}
