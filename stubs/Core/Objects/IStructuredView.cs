// Stand-in for the host IDE platform: a structured view (a navigator tree) of a project.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IStructuredView
    {
        ISVNode GetNode(Guid objectGuid);
    }
}
