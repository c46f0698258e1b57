// Stand-in for the host IDE platform: a CFC element that sits on a page.

namespace _3S.ElreVia.CFCObject
{
    public interface ICFCElement2 : ICFCElement
    {
        ICFCPage OwningPage { get; set; }
    }
}
