// Stand-in for the host IDE platform: the graphical editor control (CFC); it is not rebuilt, so nothing is selected.
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public class GfxEdControl : Control
    {
        public GfxCellCollection SelectedCells { get; } = new GfxCellCollection();
    }
}
