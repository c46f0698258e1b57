// Stand-in for the host IDE platform: the visualizations a frame element shows.

namespace _3S.ElreVia.VisualElem
{
    public interface IFrameInformation
    {
        string[] ContainedVisualizations { get; }
    }
}
