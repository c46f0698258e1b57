// Stand-in for the host IDE platform: the open projects and the primary one.

namespace _3S.ElreVia.Core
{
    public interface IProjectManager
    {
        event PrimaryProjectSwitchedHandler PrimaryProjectSwitched;

        event PrimaryProjectSwitchedHandler AfterPrimaryProjectSwitched;

        IProject PrimaryProject { get; }

        IProject[] Projects { get; }

        IProject GetProjectByHandle(int nProjectHandle);

    IProject CreateProject(string stPath, bool bPrimary);

        IProject CreateProject(string stLocation, string stName, ProjectAttributes attributes, ProjectAttributes additionalAttributes);
    }
}
