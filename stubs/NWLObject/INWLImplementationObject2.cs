// Stand-in for the host IDE platform: a ladder (NWL) implementation, second version.

namespace _3S.ElreVia.NWLObject
{
    public interface INWLImplementationObject2 : INWLImplementationObject
    {
    }
}
