// Stand-in for the host IDE platform: the target settings of the device descriptions.

namespace _3S.ElreVia.Core.TargetSettings
{
    public interface ITargetSettingsManager
    {
        void Reload();

        ITargetSettingsProvider Settings { get; }
    }
}
