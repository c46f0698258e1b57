// Stand-in for the host IDE platform: who may change a feature setting.
namespace _3S.ElreVia.Core.Options
{
    public enum FeatureSettingAccess
    {
        System
    }
}
