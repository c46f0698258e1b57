// Stand-in for the host IDE platform: a visualization element that may hold nested elements.

namespace _3S.ElreVia.VisualElem
{
    public interface IVisualElem5 : IVisualElem
    {
        IVisualElem[] NestedElements { get; }
    }
}
