// Stand-in for the host IDE platform: the print context of one page of a printout: the page's graphics and its printable area.
using System.Drawing;
using _3S.ElreVia.Core.Printing;

namespace _3S.ElreVia.Host
{
    public class HostPrintContext : IPrintContext
    {
        public HostPrintContext(Graphics graphics, Rectangle pageRect)
        {
            Graphics = graphics;
            ThisPageRect = pageRect;
        }

        public Graphics Graphics { get; }

        public Rectangle ThisPageRect { get; }
    }
}
