// Stand-in for the host IDE platform: works on the precompile information of an application.

namespace _3S.ElreVia.LanguageModelUtilities
{
    public interface IPreCompileUtilities
    {
    }
}
