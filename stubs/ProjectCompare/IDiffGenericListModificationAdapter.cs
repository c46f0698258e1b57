// Stand-in for the host IDE platform: writes a merged list back into the object it belongs to.
using System.Collections.Generic;

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericListModificationAdapter
    {
        object MapOriginalListMemberToContent(IDiffGenericListMemberNode listMember);

        void AssignListContent(IEnumerable<IDiffGenericListModificationAssignmentBase> resultingList);
    }
}
