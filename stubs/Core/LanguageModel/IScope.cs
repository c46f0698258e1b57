// Stand-in for the host IDE platform: the scope in which names of an expression are looked up.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IScope
    {
    }
}
