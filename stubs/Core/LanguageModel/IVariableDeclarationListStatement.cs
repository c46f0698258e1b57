// Stand-in for the host IDE platform: a generated variable declaration block.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IVariableDeclarationListStatement : IStatement
    {
    }
}
