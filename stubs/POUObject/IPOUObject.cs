// Stand-in for the host IDE platform: a program organisation unit: declaration and implementation.
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ImplementationObject;

namespace _3S.ElreVia.POUObject
{
    public interface IPOUObject : IObject
    {
        object Interface { get; }
        IImplementationObject Implementation { get; set; }
    }
}
