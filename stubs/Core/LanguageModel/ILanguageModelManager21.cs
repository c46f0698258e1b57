// Stand-in for the host IDE platform: the language-model manager, version 21.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModelManager21 : ILanguageModelManager
    {
    }
}
