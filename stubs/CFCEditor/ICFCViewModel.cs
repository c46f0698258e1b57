// Stand-in for the host IDE platform: what the CFC editor shows.
using _3S.ElreVia.CFCObject;

namespace _3S.ElreVia.CFCEditor
{
    public interface ICFCViewModel
    {
        int GridSize { get; }
        void Remove(long[] itemIds, bool bSelect);
        void Insert(ICFCElement element, int nIndex, bool bSelect);
        void Connect(long lSourcePinId, long lDestinationPinId);
    }
}
