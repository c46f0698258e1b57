// Stand-in for the host IDE platform: asks for and performs the automatic refactorings of a change.
using System;

namespace _3S.ElreVia.Refactoring
{
    public interface IAutomaticRefactoringHelper
    {
        AutomaticRefactoringQueryResult TryQueryAndPerformRenameOfObject(Guid contextGuid, int nProjectHandle, Guid objectGuid, string stNewName);
    }
}
