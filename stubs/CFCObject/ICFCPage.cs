// Stand-in for the host IDE platform: a page of a page-oriented CFC implementation.

namespace _3S.ElreVia.CFCObject
{
    public interface ICFCPage : ICFCItem
    {
    }
}
