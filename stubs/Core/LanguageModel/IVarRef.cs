// Stand-in for the host IDE platform: a reference to a variable of a compiled application.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IVarRef
    {
    }
}
