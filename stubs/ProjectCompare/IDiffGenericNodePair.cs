// Stand-in for the host IDE platform: a node of the left tree and its counterpart of the right tree; either may be missing.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericNodePair
    {
        IDiffGenericNode Left { get; }

        IDiffGenericNode Right { get; }
    }
}
