// Stand-in for the host IDE platform: an expression of the language model.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IExpression6
    {
    }
}
