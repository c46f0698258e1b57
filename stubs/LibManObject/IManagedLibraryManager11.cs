// Stand-in for the host IDE platform: the managed library repository, version 11.

namespace _3S.ElreVia.LibManObject
{
    public interface IManagedLibraryManager11 : IManagedLibraryManager10
    {
        ILibraryInfo[] GetAllLibraries(bool bIncludeHidden);
    }
}
