// Stand-in for the host IDE platform: one image of an image pool.

namespace _3S.ElreVia.ImagePool
{
    public interface IImagePoolItem
    {
        string ID { get; }

        string FileID { get; }
    }
}
