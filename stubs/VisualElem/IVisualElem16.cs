// Stand-in for the host IDE platform: a visualization element with its text.

namespace _3S.ElreVia.VisualElem
{
    public interface IVisualElem16 : IVisualElem15
    {
        string Text { get; }
    }
}
