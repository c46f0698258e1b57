// Stand-in for the host IDE platform: raised when another project becomes the primary one.

namespace _3S.ElreVia.Core
{
    public delegate void PrimaryProjectSwitchedHandler(IProject oldProject, IProject newProject);
}
