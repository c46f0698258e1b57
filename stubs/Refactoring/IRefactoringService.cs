// Stand-in for the host IDE platform: renames objects and their references across a project.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringService
    {
        IRefactoringConfiguration Configuration { get; }
        IAutomaticRefactoringHelper AutomaticRefactoringHelper { get; }
        IRefactoringHelper Helper { get; }
    }
}
