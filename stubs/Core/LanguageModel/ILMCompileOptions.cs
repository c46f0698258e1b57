// Stand-in for the host IDE platform: the compile options of the language model.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILMCompileOptions
    {
        bool UnicodeIdentifiers { get; set; }
    }
}
