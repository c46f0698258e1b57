// Stand-in for the host IDE platform: a compare node marked with attributes.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericNodeWithAttribute : IDiffGenericNode
    {
        bool HasAttribute(string stAttribute);
    }
}
