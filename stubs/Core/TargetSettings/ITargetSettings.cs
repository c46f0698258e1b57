// Stand-in for the host IDE platform: the target settings of one device description.

namespace _3S.ElreVia.Core.TargetSettings
{
    public interface ITargetSettings
    {
        string GetStringValue(string stPath, string stDefault);
    }
}
