// Stand-in for the host IDE platform: a group of the Features options, under whose name its switches are shown.

namespace _3S.ElreVia.Core.Options
{
    public interface IFeatureGroupProvider
    {
        string Name { get; }
    }
}
