// Stand-in for the host IDE platform: one refactoring operation.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringOperation
    {
    }
}
