// Stand-in for the host IDE platform: a plug-in that adds refactorings depending on another one (the host's refactoring engine is not rebuilt).

namespace _3S.ElreVia.Refactoring
{
    public interface IProvideDependentRefactorings
    {
    }
}
