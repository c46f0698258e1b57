using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.AlarmConfigurationEditors.Common
{
    /// <summary>Measures how much the display scales controls against 96 dots per inch.</summary>
    internal sealed class ScalingMeasuringForm : Form
    {
        /// <summary>
        /// Measured once and then kept for the life of the process, so a later change of DPI is not
        /// picked up.
        /// </summary>
        private static SizeF? s_scalingFactors;

        internal static SizeF ScalingFactors
        {
            get
            {
                if (s_scalingFactors == null)
                {
                    using (var form = new ScalingMeasuringForm())
                    using (Graphics g = form.CreateGraphics())
                    {
                        // For example, 144 DPI gives a factor of 1.5 and 96 DPI gives 1.0.
                        s_scalingFactors = new SizeF(g.DpiX / 96f, g.DpiY / 96f);
                    }
                }
                return s_scalingFactors.Value;
            }
        }
    }
}
