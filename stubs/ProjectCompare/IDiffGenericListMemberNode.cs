// Stand-in for the host IDE platform: a compare node that is a member of a list node.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericListMemberNode : IDiffGenericNode
    {
    }
}
