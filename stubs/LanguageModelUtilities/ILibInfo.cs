// Stand-in for the host IDE platform: what the precompile utilities know of the libraries of the projects.

namespace _3S.ElreVia.LanguageModelUtilities
{
    public interface ILibInfo
    {
    }
}
