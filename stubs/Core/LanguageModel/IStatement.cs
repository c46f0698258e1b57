// Stand-in for the host IDE platform: a statement of generated code.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IStatement
    {
    }
}
