// Stand-in for the host IDE platform: an image pool object.

namespace _3S.ElreVia.ImagePool
{
    public interface IImagePoolObject
    {
    }
}
