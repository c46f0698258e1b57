/*
 * Reads the multicore-support target setting. It returns null instead of throwing when the setting
 * provider cannot supply it, and it looks the setting up again on every access.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.TargetSettings;
namespace _3S.ElreVia.AxisGroupObject {
  [TypeGuid("{81E49BEF-FDEA-4653-8BCF-51F45884151B}")]
  class LocalTargetSettings : ITargetSettingsUser {
    internal static IRegisteredTargetSetting SupportMulticore {
      get {
        return GetSettingNoException("runtime_features\\support-multicore");
      }
    }

    /// <summary>
    /// Any exception becomes null. ObjHelper.HasMulticoreSupport treats a null result as "no
    /// multicore".
    /// </summary>
    static IRegisteredTargetSetting GetSettingNoException(string path) {
      try {
        return APEnvironment.TargetSettingsProvider.GetSetting(path);
      } catch {
        // this plugin cannot require the TargetSettings provider!
        return null;
      }
    }
  }
}
