// Stand-in for the host IDE platform: an implementation written in CFC.
using _3S.ElreVia.ImplementationObject;

namespace _3S.ElreVia.CFCObject
{
    public interface ICFCImplementationObject : IImplementationObject
    {
        ICFCItemCollection Items { get; }
    }
}
