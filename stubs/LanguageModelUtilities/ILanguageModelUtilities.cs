// Stand-in for the host IDE platform: the language-model utilities: the precompile utilities.

namespace _3S.ElreVia.LanguageModelUtilities
{
    public interface ILanguageModelUtilities
    {
        IPreCompileUtilities PreCompileUtils { get; }
    }
}
