// Stand-in for the host IDE platform: the refactoring configuration.
using System;

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringConfiguration
    {
        IAutomaticRefactoringOperationContext ContextByGuid(Guid contextGuid);

        IAutomaticRefactoringOperationInfo OperationByGuid(Guid operationGuid);

        bool IsEnabled(IAutomaticRefactoringOperationContext context, IAutomaticRefactoringOperationInfo operation);
        void SetEnabled(IAutomaticRefactoringOperationContext context, IAutomaticRefactoringOperationInfo operation, bool bEnabled);
    }
}
