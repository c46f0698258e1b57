// Stand-in for the host IDE platform: adding a variable.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringAddVariableOperation : IRefactoringOperation
    {
    }
}
