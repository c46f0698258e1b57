// Stand-in for the host IDE platform: the cross references a refactoring run found.

using System.Collections.Generic;

namespace _3S.ElreVia.Refactoring
{
    public interface ICrossRefCollection : IEnumerable<ICrossReferenceNode>
    {
        IRefactoringOperation GetOperationFor(ICrossReferenceNode node);
    }
}
