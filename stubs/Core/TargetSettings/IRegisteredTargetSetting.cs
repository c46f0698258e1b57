// Stand-in for the host IDE platform: a registered target setting: its path and default, read from a device description's target settings.

namespace _3S.ElreVia.Core.TargetSettings
{
    public interface IRegisteredTargetSetting
    {
        string Path { get; }

        object DefaultValue { get; }

        bool GetBoolValue(ITargetSettings targetSettings);
    }
}
