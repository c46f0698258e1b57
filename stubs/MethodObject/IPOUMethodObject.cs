// Stand-in for the host IDE platform: a method of a POU.
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ImplementationObject;

namespace _3S.ElreVia.MethodObject
{
    public interface IPOUMethodObject : IObject
    {
        IImplementationObject Implementation { get; }
    }
}
