// Stand-in for the host IDE platform: the compare view of one object inside the project compare.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IEmbeddedDiffViewer
    {
    }
}
