// Stand-in for the host IDE platform: the target visualization object.

namespace _3S.ElreVia.VisualObject
{
    public interface ITargetVisualizationObject
    {
    }
}
