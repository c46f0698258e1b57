// Stand-in for the host IDE platform: a parsed IEC expression, fifth version: its constant value.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IExpression5 : IExpression
    {
        ILiteralValue Literal(IScope scope);
    }
}
