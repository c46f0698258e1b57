// Stand-in for the host IDE platform: the CFC editor.

namespace _3S.ElreVia.CFCEditor
{
    public interface ICFCEditor
    {
        ICFCViewModel ViewModel { get; }
    }
}
