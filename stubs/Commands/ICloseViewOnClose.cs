// Stand-in for the host IDE platform: marks a view that closes when the user closes it rather than hiding.

namespace _3S.ElreVia.Commands
{
    public interface ICloseViewOnClose
    {
    }
}
