// Stand-in for the host IDE platform: the target settings manager, second version: registers the settings that plug-ins read.

namespace _3S.ElreVia.Core.TargetSettings
{
    public interface ITargetSettingsManager2 : ITargetSettingsManager
    {
        IRegisteredTargetSetting RegisterSetting(string stPath, object defaultValue, string stDescription, string stGroup, object minValue, object maxValue);
    }
}
