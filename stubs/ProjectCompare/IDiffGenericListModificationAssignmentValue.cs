// Stand-in for the host IDE platform: a merged list entry given as a value.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericListModificationAssignmentValue : IDiffGenericListModificationAssignmentBase
    {
        object Value { get; }
    }
}
