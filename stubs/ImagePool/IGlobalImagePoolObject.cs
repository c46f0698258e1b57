// Stand-in for the host IDE platform: the global image pool object.

namespace _3S.ElreVia.ImagePool
{
    public interface IGlobalImagePoolObject
    {
    }
}
