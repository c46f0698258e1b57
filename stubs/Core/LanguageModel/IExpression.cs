// Stand-in for the host IDE platform: a parsed IEC expression.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IExpression
    {
    }
}
