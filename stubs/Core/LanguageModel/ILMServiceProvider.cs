// Stand-in for the host IDE platform: provides language-model services.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILMServiceProvider
    {
        ILMConfigurationService ConfigurationService { get; }
    }
}
