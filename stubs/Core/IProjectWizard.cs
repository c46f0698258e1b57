// Stand-in for the host IDE platform: a wizard of the File New dialog that creates a project.

namespace _3S.ElreVia.Core
{
    public interface IProjectWizard
    {
    }
}
