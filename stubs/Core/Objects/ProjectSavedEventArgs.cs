// Stand-in for the host IDE platform: a project has been saved to a stream.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class ProjectSavedEventArgs : EventArgs
    {
        public ProjectSavedEventArgs(int nProjectHandle, string stStreamName)
        {
            ProjectHandle = nProjectHandle;
            StreamName = stStreamName;
        }

        public int ProjectHandle { get; }

        public string StreamName { get; }
    }
}
