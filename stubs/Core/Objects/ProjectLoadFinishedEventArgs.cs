// Stand-in for the host IDE platform: a project has finished loading.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class ProjectLoadFinishedEventArgs : EventArgs
    {
        public ProjectLoadFinishedEventArgs(int nProjectHandle)
        {
            ProjectHandle = nProjectHandle;
        }

        public int ProjectHandle { get; }
    }
}
