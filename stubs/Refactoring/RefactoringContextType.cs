// Stand-in for the host IDE platform: what an object offers as the context of a refactoring.

namespace _3S.ElreVia.Refactoring
{
    public enum RefactoringContextType
    {
        contextNone,
        contextFile,
        None = contextNone,
        Axisgroup,
    }
}
