// Stand-in for the host IDE platform: a library loaded by the library manager.

namespace _3S.ElreVia.LibManObject
{
    public interface IManagedLibrary
    {
        string DisplayName { get; }
    }
}
