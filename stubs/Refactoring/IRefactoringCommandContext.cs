// Stand-in for the host IDE platform: an object that tells the refactoring commands what they refactor.
using System;

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringCommandContext
    {
        RefactoringContextType GetRefactoringContext(out Guid signatureGuid, out string stDescription);
    }
}
