// Stand-in for the host IDE platform: a project is about to be closed.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class ProjectClosingEventArgs : EventArgs
    {
        public ProjectClosingEventArgs(int nProjectHandle)
        {
            ProjectHandle = nProjectHandle;
        }

        public int ProjectHandle { get; }
    }
}
