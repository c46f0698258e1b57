// Stand-in for the host IDE platform: a CFC implementation that is split into pages.

namespace _3S.ElreVia.CFCObject
{
    public interface ICFCSupportsPages
    {
    }
}
