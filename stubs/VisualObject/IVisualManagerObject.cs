// Stand-in for the host IDE platform: the visualization manager object.

namespace _3S.ElreVia.VisualObject
{
    public interface IVisualManagerObject
    {
    }
}
