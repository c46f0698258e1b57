// Stand-in for the host IDE platform: the title, company and version of a library.
using System;

namespace _3S.ElreVia.LibManObject
{
    public interface ILibraryInfo
    {
        string Title { get; }

        string Company { get; }

        string DisplayName { get; }

        Version Version { get; }
    }
}
