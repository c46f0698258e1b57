// Stand-in for the host IDE platform: a refactoring that renames a variable.

using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringRenameVariableOperation : IRefactoringRenameOperation
    {
        ISignature Signature { get; }

        string OldName { get; }

        string NewName { get; }
    }
}
