// Stand-in for the host IDE platform: a factory of a POU's implementation language.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ImplementationObject
{
    public interface IImplementationObjectFactory
    {
        string Name { get; }

        IImplementationObject Create();
    }
}
