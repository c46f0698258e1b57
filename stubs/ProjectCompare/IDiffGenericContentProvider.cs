// Stand-in for the host IDE platform: gives the two compare trees of an object and writes the accepted changes back on finishing.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericContentProvider : IDiffGenericContentProviderBase
    {
        IDiffGenericViewer ParentViewer { get; set; }

        IDiffGenericNode GetLeftTree();

        IDiffGenericNode GetRightTree();

        void Finish(bool commit);
    }
}
