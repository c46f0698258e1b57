// Stand-in for the host IDE platform: a tab control with its tabs listed down the side.
using System.Windows.Forms;
using System.Drawing;

namespace _3S.ElreVia.Controls.Controls
{
    public class VerticalTabControl : TabControl
    {
        public VerticalTabControl()
        {
            Alignment = TabAlignment.Left;
        }

        public Color MarkerColor { get; set; }
    }
}
