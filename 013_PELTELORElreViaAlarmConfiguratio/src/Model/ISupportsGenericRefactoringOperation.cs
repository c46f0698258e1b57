using System;
using _3S.ElreVia.Refactoring;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// An alarm object part that adapts itself when variables are added or reordered by a
    /// refactoring.
    /// </summary>
    public interface ISupportsGenericRefactoringOperation
    {
        bool Refactor(IRefactoringHelper3 refactoringHelper, RefactoringExecutionPerformerEventArgs refactoringEvent, ICrossRefCollection crossReferences, Guid objectGuid, ICrossReferenceNode node);
    }
}
