// Stand-in for the host IDE platform: a compare node whose children form a list that members are inserted into and deleted from.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericListNode : IDiffGenericNode
    {
        void Insert(IObject target, IDiffGenericListMemberNode member);

        void Delete(IObject target, IDiffGenericListMemberNode member);
    }
}
