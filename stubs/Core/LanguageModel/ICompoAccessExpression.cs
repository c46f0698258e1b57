// Stand-in for the host IDE platform: a member access expression.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ICompoAccessExpression : IExpression
    {
    }
}
