// Stand-in for the host IDE platform: an element of a visualization.

namespace _3S.ElreVia.VisualElem
{
    public interface IVisualElem
    {
        int Id { get; }

        string ElementName { get; }

        bool Selected { get; }
    }
}
