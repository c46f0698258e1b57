// Stand-in for the host IDE platform: a library referenced by a library manager.

namespace _3S.ElreVia.LibManObject
{
    public interface ILibManItem
    {
        string DisplayName { get; }

        string Name { get; }

        string Namespace { get; }
    }
}
