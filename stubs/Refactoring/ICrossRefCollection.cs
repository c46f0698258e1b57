// Stand-in for the host IDE platform: the cross references a refactoring run found, each with its operation.

using System.Collections.Generic;

namespace _3S.ElreVia.Refactoring
{
    public interface ICrossRefCollection : IEnumerable<ICrossReferenceNode>
    {
        IRefactoringOperation GetOperationFor(ICrossReferenceNode node);

        IRefactoringOperation this[ICrossReferenceNode node] { get; }

        IDictionary<long, ICrossRefCollection> SplitByPositionId();
    }
}
