// Stand-in for the host IDE platform: the changes accepted in a compare, written into the object at the end.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericModificationsTable
    {
        void AcceptValueModification(IDiffGenericNodePair selection);

        void AcceptInsertionToList(IDiffGenericListNode listNode, IDiffGenericListMemberNode member);

        void AcceptDeletionFromList(IDiffGenericListNode listNode, IDiffGenericListMemberNode member);

        void AcceptChildReplacements(IDiffGenericNodeWithReplacableChildren node, int nIndex, IDiffGenericNode source);

        void AssignModifications(IObject target);

        bool IsDirty();
    }
}
