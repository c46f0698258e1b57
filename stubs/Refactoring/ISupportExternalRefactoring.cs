// Stand-in for the host IDE platform: a plug-in that carries out refactorings in the objects it owns.
using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Refactoring
{
    public interface ISupportExternalRefactoring
    {
        bool Supports(Type operation, Type objectType, Type[] embeddedObjectTypes);

        bool Perform(RefactoringExecutionPerformerEventArgs refactoringEvent, IMetaObject mo, ICrossRefCollection crossReferences);
    }
}
