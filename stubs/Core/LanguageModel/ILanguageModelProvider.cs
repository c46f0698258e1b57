// Stand-in for the host IDE platform: a provider of generated code for the compiler.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModelProvider
    {
        string GetLanguageModel();
    }
}
