// Stand-in for the host IDE platform: the open projects, fourth version (opening a project).

namespace _3S.ElreVia.Core
{
    public interface IProjects4 : IProjectManager
    {
        IProject OpenProject(string stPath, bool bPrimary, ProjectAttributes attributes, ProjectAttributes additionalAttributes);
    }
}
