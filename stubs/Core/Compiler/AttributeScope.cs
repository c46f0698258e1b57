// Stand-in for the host IDE platform: what a compiler attribute may stand on.

namespace _3S.ElreVia.Core.Compiler
{
    public enum AttributeScope
    {
        Function,
        Variable,
    }
}
