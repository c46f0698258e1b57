// Stand-in for the host IDE platform: the compare view: finds the pair a node is the child of.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericViewer
    {
        IDiffGenericNodePair GetParentNode(IDiffGenericNode node);
    }
}
