// Stand-in for the host IDE platform: a refactoring that renames a signature.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringRenameSignatureOperation : IRefactoringRenameOperation
    {
    }
}
