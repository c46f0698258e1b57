// Stand-in for the host IDE platform: removing a variable.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringRemoveVariableOperation : IRefactoringOperation
    {
    }
}
