// Stand-in for the host IDE platform: the page being printed: its graphics and its printable area.
using System.Drawing;

namespace _3S.ElreVia.Core.Printing
{
    public interface IPrintContext
    {
        Graphics Graphics { get; }

        Rectangle ThisPageRect { get; }
    }
}
