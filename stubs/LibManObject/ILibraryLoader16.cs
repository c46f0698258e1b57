// Stand-in for the host IDE platform: loads the libraries of a project, version 16.

namespace _3S.ElreVia.LibManObject
{
    public interface ILibraryLoader16 : ILibraryLoader12
    {
    }
}
