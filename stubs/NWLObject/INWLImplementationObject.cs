// Stand-in for the host IDE platform: an implementation written in a network language.
using _3S.ElreVia.ImplementationObject;

namespace _3S.ElreVia.NWLObject
{
    public interface INWLImplementationObject : IImplementationObject
    {
        INetwork[] NetworkList { get; }
    }
}
