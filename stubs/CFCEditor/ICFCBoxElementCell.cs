// Stand-in for the host IDE platform: a selected box cell of the CFC editor.

namespace _3S.ElreVia.CFCEditor
{
    public interface ICFCBoxElementCell
    {
        long ItemId { get; }
    }
}
