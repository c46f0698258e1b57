// Stand-in for the host IDE platform: the compiler configuration of the language model.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILMConfigurationService
    {
        ILMCompileOptions CompileOptions { get; }
    }
}
