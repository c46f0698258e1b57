// Stand-in for the host IDE platform: marks a plug-in class that registers the target settings it reads.

namespace _3S.ElreVia.Core.TargetSettings
{
    public interface ITargetSettingsUser
    {
    }
}
