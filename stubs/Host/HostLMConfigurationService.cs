// Stand-in for the host IDE platform: the compiler configuration of the language model.
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostLMConfigurationService : ILMConfigurationService
    {
        public ILMCompileOptions CompileOptions { get; } = new HostLMCompileOptions();
    }
}
