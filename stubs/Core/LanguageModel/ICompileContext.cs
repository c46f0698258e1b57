// Stand-in for the host IDE platform: the compile information of an application (after a build).

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ICompileContext
    {
    }
}
