// Stand-in for the host IDE platform: the library manager object, fifth version (placeholder redirections).

namespace _3S.ElreVia.LibManObject
{
    public interface ILibManObject5 : ILibManObject
    {
        IPlaceholderRedirection PlaceholderRedirection { get; }
    }
}
