// Stand-in for the host IDE platform: a scanner of the language model.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILMScanner : IScanner
    {
    }
}
