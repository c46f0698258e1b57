// Stand-in for the host IDE platform: a library of the library manager, fifth version.

namespace _3S.ElreVia.LibManObject
{
    public interface ILibManItem5 : ILibManItem
    {
    }
}
