// Stand-in for the host IDE platform: the object manager, sixth version.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IObjectManager6 : IObjectManager2
    {
        event EventHandler<ProjectLoadFinishedEventArgs> ProjectLoadFinished;

        bool IsLoadProjectFinished(int nProjectHandle, out int nLoadResult);
    }
}
