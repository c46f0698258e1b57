// Stand-in for the host IDE platform: the compiler version the open project is built with.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ICompilerVersionManager6
    {
        bool CompilerVersionGreaterEq(int nMajor, int nMinor, int nBuild, int nRevision);
    }
}
