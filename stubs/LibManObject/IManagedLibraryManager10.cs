// Stand-in for the host IDE platform: the managed library repository, version 10.

namespace _3S.ElreVia.LibManObject
{
    public interface IManagedLibraryManager10
    {
    }
}
