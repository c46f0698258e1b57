// Stand-in for the host IDE platform: something that can be printed by a print painter.

namespace _3S.ElreVia.Core.Printing
{
    public interface IPrintable
    {
        IPrintPainter CreatePrintPainter(long nPosition, int nLength);
    }
}
