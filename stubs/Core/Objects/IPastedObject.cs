// Stand-in for the host IDE platform: an object being pasted into a project.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IPastedObject
    {
        Guid ObjectGuid { get; }
        Guid ParentSVNodeGuid { get; }
        string Name { get; }
        IObject Object { get; }

        Guid OldObjectGuid { get; }
    }
}
