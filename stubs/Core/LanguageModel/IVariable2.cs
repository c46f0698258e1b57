// Stand-in for the host IDE platform: a variable of a signature, second version.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IVariable2 : IVariable
    {
    }
}
