// Stand-in for the host IDE platform: the helper of the refactoring service.

namespace _3S.ElreVia.Refactoring
{
    public interface IRefactoringHelper
    {
    }
}
