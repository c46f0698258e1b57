// Stand-in for the host IDE platform: the generic compare view that shows the trees of a content provider.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericEmbeddedViewer : IEmbeddedDiffViewer, IDiffGenericViewer
    {
        void Initialize(IDiffGenericContentProvider provider, bool bIgnoreWhitespace, bool bIgnoreComments, bool bIgnoreProperties, string stLeftLabel, string stRightLabel);
    }
}
