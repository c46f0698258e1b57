// Stand-in for the host IDE platform: a project is being loaded.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class ProjectLoadingEventArgs : EventArgs
    {
        public ProjectLoadingEventArgs(string stPath)
        {
            Path = stPath;
        }

        public string Path { get; }
    }
}
