// Stand-in for the host IDE platform: loads the libraries of a project.

namespace _3S.ElreVia.LibManObject
{
    public interface ILibraryLoader5 : ILibraryLoader3
    {
        event System.EventHandler<LoadLibrariesEventArgs> AfterLoadingAllLibraries;
    }
}
