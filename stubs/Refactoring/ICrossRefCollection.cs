// Stand-in for the host IDE platform: the cross references a refactoring run found.

namespace _3S.ElreVia.Refactoring
{
    public interface ICrossRefCollection
    {
    }
}
