// Stand-in for the host IDE platform: a refactoring that renames an object providing language model.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringRenameLanguageModelProvidingObjectOperation : IRefactoringOperation
    {
    }
}
