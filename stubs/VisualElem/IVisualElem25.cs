// Stand-in for the host IDE platform: the latest version of a visualization element.

namespace _3S.ElreVia.VisualElem
{
    public interface IVisualElem25 : IVisualElem16
    {
    }
}
