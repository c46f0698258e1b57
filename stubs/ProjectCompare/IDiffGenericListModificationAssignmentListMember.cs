// Stand-in for the host IDE platform: a merged list entry taken over from a compared list member.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericListModificationAssignmentListMember : IDiffGenericListModificationAssignmentBase
    {
        IDiffGenericListMemberNode ListMember { get; }
    }
}
