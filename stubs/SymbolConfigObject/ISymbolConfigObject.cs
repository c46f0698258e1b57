// Stand-in for the host IDE platform: the symbol configuration object.

namespace _3S.ElreVia.SymbolConfigObject
{
    public interface ISymbolConfigObject
    {
    }
}
