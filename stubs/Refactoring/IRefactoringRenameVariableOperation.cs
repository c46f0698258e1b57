// Stand-in for the host IDE platform: a refactoring that renames a variable.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringRenameVariableOperation
    {
    }
}
