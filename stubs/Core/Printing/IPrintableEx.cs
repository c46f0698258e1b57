// Stand-in for the host IDE platform: something that can be printed by a print painter that paints into a print context.

namespace _3S.ElreVia.Core.Printing
{
    public interface IPrintableEx
    {
        IPrintPainterEx CreatePrintPainter(long nPosition, int nLength);
    }
}
