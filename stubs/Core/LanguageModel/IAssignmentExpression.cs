// Stand-in for the host IDE platform: an assignment expression.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IAssignmentExpression : IExpression
    {
    }
}
