// Stand-in for the host IDE platform: loads the libraries of a project; the stand-in has no library repository, so it loads none and never reports a finished load.
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.LibManObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{A4C3E1D7-2B86-4F05-9E1A-7D53C0B2F916}"), SystemInterface("_3S.ElreVia.LibManObject.ILibraryLoader16")]
    public class HostLibraryLoader : ILibraryLoader16
    {
        public event EventHandler<LoadLibrariesEventArgs> AfterLoadingAllLibraries;
    }
}
