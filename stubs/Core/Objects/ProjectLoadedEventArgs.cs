// Stand-in for the host IDE platform: a project has been loaded.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class ProjectLoadedEventArgs : EventArgs
    {
        public ProjectLoadedEventArgs(int nProjectHandle)
        {
            ProjectHandle = nProjectHandle;
        }

        public int ProjectHandle { get; }
    }
}
