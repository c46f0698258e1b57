// Stand-in for the host IDE platform: the answer of an automatic refactoring query.

namespace _3S.ElreVia.Refactoring
{
    public enum AutomaticRefactoringQueryResult
    {
        LetRefactoringPerformModifications,
        Cancel,
        NoRefactoring
    }
}
