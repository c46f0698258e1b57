// Stand-in for the host IDE platform: a transition of a POU.
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ImplementationObject;

namespace _3S.ElreVia.TransitionObject
{
    public interface ITransitionObject : IObject
    {
        IImplementationObject Implementation { get; }
    }
}
