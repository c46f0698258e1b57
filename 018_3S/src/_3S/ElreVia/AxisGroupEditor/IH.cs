/*
 * Renders SVG images through the shared vector image service and loads icons from this editor's
 * resource namespace. LoadImageFitToWidth first renders at intrinsic size only to read the
 * dimensions, disposing that image, then renders again at a size whose width matches the request
 * and whose height keeps the ratio. For example, a 200×100 image asked at width 50 gives scale
 * 0.25 and a 50×25 render.
 */
using System;
using System.Drawing;

using _3S.ElreVia.Core;
using System.Resources;


namespace _3S.ElreVia.AxisGroupEditor
{
    static class IH
    {
        /// <summary>
        /// Prefixed to every icon name, so "AxisGroupObject.ico" is looked up under this namespace.
        /// </summary>
        static readonly string RESOURCE_NAME_SPACE = "_3S.ElreVia.AxisGroupEditor.Resources.";

        #region Image Helper

        public static System.Drawing.Image LoadImageFitToWidth(string stSVGName, int width)
        {
            Size size = GetImageSize(stSVGName);

            double fScale = (double)width / size.Width;
            Size scaledSize = new Size((int)Math.Round(size.Width * fScale), (int)Math.Round(size.Height * fScale));

            return LoadImage(stSVGName, scaledSize);
        }

        public static System.Drawing.Image LoadImage(string stSVGName, System.Drawing.Size size)
        {
            return APEnvironment.VectorbasedImageConversionService.RenderVectorImage(stSVGName, size, ImagePool.ImageScalingMode.FitIntoClientSizeMaintainAspectRatio);
        }
        private static System.Drawing.Size GetImageSize(string stSVGName)
        {
            // The temporary render is disposed as soon as its size has been read.
            using (System.Drawing.Image img = APEnvironment.VectorbasedImageConversionService.RenderVectorImageIntrinsicSize(stSVGName))
            {
                return img.Size;
            }
        }
        #endregion

        #region Icon Helper
        public static System.Drawing.Icon LoadIcon(string stResourceName)
        {
            return APEnvironment.Engine.ResourceManager.GetIcon(typeof(AxisGroupEditor), RESOURCE_NAME_SPACE + stResourceName);
        }

        #endregion

    }
}
