// Stand-in for the host IDE platform: how an image is scaled into a size.

namespace _3S.ElreVia.ImagePool
{
    public enum ImageScalingMode
    {
        FitIntoClientSizeMaintainAspectRatio,
    }
}
