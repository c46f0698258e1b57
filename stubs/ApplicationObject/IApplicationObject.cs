// Stand-in for the host IDE platform: an application object of a project.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ApplicationObject
{
    public interface IApplicationObject : IObject
    {
    }
}
