// Stand-in for the host IDE platform: a context or an operation of automatic refactoring, known by its Guid.
using System;
using _3S.ElreVia.Refactoring;

namespace _3S.ElreVia.Host
{
    public class HostAutomaticRefactoringItem : IAutomaticRefactoringOperationContext, IAutomaticRefactoringOperationInfo
    {
        public HostAutomaticRefactoringItem(Guid guid)
        {
            Guid = guid;
        }

        public Guid Guid { get; }
    }
}
