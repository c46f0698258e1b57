// Stand-in for the host IDE platform: the compile options of the language model.
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostLMCompileOptions : ILMCompileOptions
    {
        public bool UnicodeIdentifiers { get; set; }
    }
}
