// Stand-in for the host IDE platform: the scope in which an expression of the precompile information is evaluated.

namespace _3S.ElreVia.LanguageModelUtilities
{
    public interface IEvaluationContext
    {
    }
}
