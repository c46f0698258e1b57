// Stand-in for the host IDE platform: a context in which an automatic refactoring runs.

namespace _3S.ElreVia.Refactoring
{
    public interface IAutomaticRefactoringOperationContext
    {
    }
}
