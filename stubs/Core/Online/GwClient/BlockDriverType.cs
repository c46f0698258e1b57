// Stand-in for the host IDE platform: the kind of block driver a gateway resolves an address for.

namespace _3S.ElreVia.Core.Online.GwClient
{
    public enum BlockDriverType
    {
        Any
    }
}
