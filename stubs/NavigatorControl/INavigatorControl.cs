// Stand-in for the host IDE platform: a navigator view that shows a structured view of a project.
using System;

namespace _3S.ElreVia.NavigatorControl
{
    public interface INavigatorControl
    {
        Guid StructuredViewGuid { get; }

        void UpdateNodes(Guid[] objectGuids);
    }
}
