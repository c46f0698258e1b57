// Stand-in for the host IDE platform: an element of a CFC implementation.
using System.Drawing;

namespace _3S.ElreVia.CFCObject
{
    public interface ICFCItem
    {
        long Id { get; }
        Rectangle Bounds { get; set; }
    }
}
