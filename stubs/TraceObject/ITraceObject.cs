// Stand-in for the host IDE platform: a trace object of a project.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.TraceObject
{
    public interface ITraceObject : IObject
    {
    }
}
