// Stand-in for the host IDE platform: a visualization object.
using _3S.ElreVia.VisualElem;

namespace _3S.ElreVia.VisualObject
{
    public interface IVisualObject
    {
        IVisualElem[] VisualElemList { get; }
    }
}
