// Stand-in for the host IDE platform: renders the vector (SVG) images of the plug-ins.
using System.Drawing;

namespace _3S.ElreVia.ImagePool
{
    public interface IVectorbasedImageConversionService
    {
        Image RenderVectorImage(string stImageName, Size size, ImageScalingMode scalingMode);

        Image RenderVectorImageIntrinsicSize(string stImageName);
    }
}
