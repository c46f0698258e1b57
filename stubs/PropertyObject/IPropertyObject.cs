// Stand-in for the host IDE platform: a property of a POU.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.PropertyObject
{
    public interface IPropertyObject : IObject
    {
    }
}
