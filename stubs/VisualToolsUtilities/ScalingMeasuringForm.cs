// Stand-in for the host IDE platform: the display scaling of a visual tool.
using System;
using System.Drawing;

namespace _3S.ElreVia.VisualToolsUtilities
{
    public static class ScalingMeasuringForm
    {
        public static SizeF ScalingFactors
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    return new SizeF(g.DpiX / 96f, g.DpiY / 96f);
            }
        }
    }
}
