// Stand-in for the host IDE platform: the open projects collection.

namespace _3S.ElreVia.Core
{
    public interface IProjects : IProjectManager
    {
    }
}
