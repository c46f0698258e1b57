// Stand-in for the host IDE platform: an image pool object.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ImagePool
{
    public interface IImagePoolObject : IObject
    {
    }
}
