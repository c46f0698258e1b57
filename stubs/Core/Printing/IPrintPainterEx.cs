// Stand-in for the host IDE platform: paints a printout page by page into a print context.

namespace _3S.ElreVia.Core.Printing
{
    public interface IPrintPainterEx
    {
        bool PrintPage(IPrintContext ctx, out int nConsumedHeight);
    }
}
