// Stand-in for the host IDE platform: the language-model service provider, holding the compiler configuration.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{CA47A631-B2AB-45BF-9FB4-A83D83BF24AD}")]
    public class HostLMServiceProvider : ILMServiceProvider
    {
        private static readonly HostLMConfigurationService configurationService = new HostLMConfigurationService();

        public ILMConfigurationService ConfigurationService => configurationService;
    }
}
