// Stand-in for the host IDE platform: a visualization object.

namespace _3S.ElreVia.VisualObject
{
    public interface IVisualObject
    {
    }
}
