// Stand-in for the host IDE platform: what the CFC editor shows.

namespace _3S.ElreVia.CFCEditor
{
    public interface ICFCViewModel
    {
        int GridSize { get; }
    }
}
