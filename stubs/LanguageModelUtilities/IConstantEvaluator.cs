// Stand-in for the host IDE platform: evaluates constant expressions in an evaluation context.
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.LanguageModelUtilities
{
    public interface IConstantEvaluator
    {
        ILiteralValue Evaluate(IExpression expression);
    }
}
