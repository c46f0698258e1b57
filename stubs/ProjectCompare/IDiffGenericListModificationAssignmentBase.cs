// Stand-in for the host IDE platform: one entry of a list that a merge assigns.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericListModificationAssignmentBase
    {
    }
}
