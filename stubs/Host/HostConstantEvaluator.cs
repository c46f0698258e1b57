// Stand-in for the host IDE platform: the constant evaluator: without a compiler no expression can be evaluated.
using System;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.Host
{
    public class HostConstantEvaluator : IConstantEvaluator
    {
        public ILiteralValue Evaluate(IExpression expression)
        {
            throw new NotSupportedException("There is no compiler to evaluate the expression.");
        }
    }
}
