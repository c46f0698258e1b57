// Stand-in for the host IDE platform: a visualization element that may be a frame.

namespace _3S.ElreVia.VisualElem
{
    public interface IVisualElem15 : IVisualElem13
    {
        bool IsFrame { get; }

        IFrameInformation FrameInformation { get; }
    }
}
