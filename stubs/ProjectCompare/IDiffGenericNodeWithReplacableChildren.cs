// Stand-in for the host IDE platform: a compare node whose children can be replaced by those of the other side.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericNodeWithReplacableChildren : IDiffGenericNode
    {
        void ReplaceChildren(IObject target, int nIndex, IDiffGenericNode source);
    }
}
