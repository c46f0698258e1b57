// Stand-in for the host IDE platform: a provider of generated code as a structured model.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IStructuredLanguageModelProvider
    {
        ILanguageModel GetStructuredLanguageModel(ILanguageModelBuilder lmbuilder);
    }
}
