// Stand-in for the host IDE platform: the refactoring service: its configuration keeps the switch of each automatic refactoring (on unless switched off) per context and operation; no references are ever found, so a rename is left to the caller and no helper is offered.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Refactoring;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{D9B0CE94-B714-4B47-AB35-E056C3C8D82D}"), SystemInterface("_3S.ElreVia.Refactoring.IRefactoringService")]
    public class HostRefactoringService : IRefactoringService, IRefactoringConfiguration, IAutomaticRefactoringHelper
    {
        private readonly HashSet<Tuple<Guid, Guid>> disabled = new HashSet<Tuple<Guid, Guid>>();

        public IRefactoringConfiguration Configuration => this;

        public IAutomaticRefactoringHelper AutomaticRefactoringHelper => this;

        public IRefactoringHelper Helper => null;

        public IAutomaticRefactoringOperationContext ContextByGuid(Guid contextGuid)
        {
            return new HostAutomaticRefactoringItem(contextGuid);
        }

        public IAutomaticRefactoringOperationInfo OperationByGuid(Guid operationGuid)
        {
            return new HostAutomaticRefactoringItem(operationGuid);
        }

        public bool IsEnabled(IAutomaticRefactoringOperationContext context, IAutomaticRefactoringOperationInfo operation)
        {
            return !disabled.Contains(Key(context, operation));
        }

        public void SetEnabled(IAutomaticRefactoringOperationContext context, IAutomaticRefactoringOperationInfo operation, bool bEnabled)
        {
            if (bEnabled)
            {
                disabled.Remove(Key(context, operation));
            }
            else
            {
                disabled.Add(Key(context, operation));
            }
        }

        public AutomaticRefactoringQueryResult TryQueryAndPerformRenameOfObject(Guid contextGuid, int nProjectHandle, Guid objectGuid, string stNewName)
        {
            return AutomaticRefactoringQueryResult.LetRefactoringPerformModifications;
        }

        private static Tuple<Guid, Guid> Key(IAutomaticRefactoringOperationContext context, IAutomaticRefactoringOperationInfo operation)
        {
            return Tuple.Create(((HostAutomaticRefactoringItem)context).Guid, ((HostAutomaticRefactoringItem)operation).Guid);
        }
    }
}
