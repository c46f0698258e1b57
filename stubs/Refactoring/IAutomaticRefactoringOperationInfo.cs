// Stand-in for the host IDE platform: an automatic refactoring operation.

namespace _3S.ElreVia.Refactoring
{
    public interface IAutomaticRefactoringOperationInfo
    {
    }
}
