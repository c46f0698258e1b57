// Stand-in for the host IDE platform: what a navigator drag carries: the source project, process and objects.
using System;

namespace _3S.ElreVia.NavigatorControl
{
    public interface INavigatorDragData
    {
        int SourceProjectHandle { get; }

        int SourceProcessHandle { get; }

        Guid[] ObjectGuids { get; }
    }
}
