// Stand-in for the host IDE platform: a refactoring operation that renames.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringRenameOperation : IRefactoringOperation
    {
    }
}
