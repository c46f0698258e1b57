// Stand-in for the host IDE platform: loads the libraries of a project, version 10: tells when the libraries of an application change.
using System;

namespace _3S.ElreVia.LibManObject
{
    public interface ILibraryLoader10 : ILibraryLoader5
    {
        event EventHandler<LibrarySetChangedEventArgs> LibrarySetChanged;
    }
}
