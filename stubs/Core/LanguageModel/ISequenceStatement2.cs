// Stand-in for the host IDE platform: a sequence of generated statements.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ISequenceStatement2 : IStatement
    {
        void AddStatement(IStatement statement);
    }
}
