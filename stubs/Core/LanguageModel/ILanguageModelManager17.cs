// Stand-in for the host IDE platform: the language-model manager, version 17.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModelManager17 : ILanguageModelManager
    {
    }
}
