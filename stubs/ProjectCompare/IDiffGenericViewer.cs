// Stand-in for the host IDE platform: the compare view of an object: shows the trees of a content provider and finds the pair a node is the child of.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericViewer : IEmbeddedDiffViewer
    {
        IDiffGenericNodePair GetParentNode(IDiffGenericNode node);

        void Initialize(IDiffGenericContentProvider provider, bool bIgnoreWhitespace, bool bIgnoreComments, bool bIgnoreProperties, string stLeftLabel, string stRightLabel);
    }
}
