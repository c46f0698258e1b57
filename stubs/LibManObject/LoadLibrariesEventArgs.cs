// Stand-in for the host IDE platform: the libraries of a project have been loaded.
using System;

namespace _3S.ElreVia.LibManObject
{
    public class LoadLibrariesEventArgs : EventArgs
    {
        public LoadLibrariesEventArgs(int nProjectHandle)
        {
            ProjectHandle = nProjectHandle;
        }

        public int ProjectHandle { get; }
    }
}
