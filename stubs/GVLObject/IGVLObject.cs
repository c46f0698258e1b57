// Stand-in for the host IDE platform: a global variable list.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.GVLObject
{
    public interface IGVLObject : IObject
    {
        object Interface { get; }
    }
}
