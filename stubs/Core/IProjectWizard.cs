// Stand-in for the host IDE platform: a wizard of the File New dialog that creates a project of the given name in the given folder (null when it creates none).

namespace _3S.ElreVia.Core
{
    public interface IProjectWizard
    {
        IProject Execute(string stProjectName, string stProjectLocation);
    }
}
