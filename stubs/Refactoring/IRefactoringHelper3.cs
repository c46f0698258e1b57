// Stand-in for the host IDE platform: the refactoring helper that builds cross-reference collections.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringHelper3 : IRefactoringHelper
    {
        ICrossRefCollection CreateCrossRefCollection(ICrossReferenceNode[] nodes, IRefactoringOperation operation);
    }
}
