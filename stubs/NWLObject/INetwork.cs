// Stand-in for the host IDE platform: one network of a ladder implementation.

namespace _3S.ElreVia.NWLObject
{
    public interface INetwork
    {
        int NetworkItemCount { get; }
        IBoxTree GetTree(int nIndex);
    }
}
