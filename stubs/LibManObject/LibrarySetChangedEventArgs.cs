// Stand-in for the host IDE platform: the application whose set of libraries changed.
using System;

namespace _3S.ElreVia.LibManObject
{
    public class LibrarySetChangedEventArgs : EventArgs
    {
        public LibrarySetChangedEventArgs(Guid appObjectGuid)
        {
            AppObjectGuid = appObjectGuid;
        }

        public Guid AppObjectGuid { get; }
    }
}
