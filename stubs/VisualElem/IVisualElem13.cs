// Stand-in for the host IDE platform: a visualization element that knows the element it is nested in.

namespace _3S.ElreVia.VisualElem
{
    public interface IVisualElem13 : IVisualElem5
    {
        IVisualElem NestedElementParent { get; set; }
    }
}
