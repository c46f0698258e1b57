// Stand-in for the host IDE platform: the implementation part of a POU, written in one language.

namespace _3S.ElreVia.ImplementationObject
{
    public interface IImplementationObject
    {
    }
}
