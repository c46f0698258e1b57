// Stand-in for the host IDE platform: reordering the variables of a declaration.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringReorderVariablesOperation : IRefactoringOperation
    {
    }
}
