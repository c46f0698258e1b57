// Stand-in for the host IDE platform: paints a printout page by page.
using System.Drawing;

namespace _3S.ElreVia.Core.Printing
{
    public interface IPrintPainter
    {
        bool PrintPage(Graphics g, Rectangle pageRect, out int nConsumedHeight);
    }
}
