/*
 * Exposes the "softmotion\enabled" target setting, an integer defaulting to 0 whose description
 * reads 1 as SoftMotion being enabled for the device.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.TargetSettings;

namespace _3S.ElreVia.SoftMotion
{
    [TypeGuid("{DAF115AB-E4D1-4612-99E5-A44E8690F1C6}")]
    class LocalTargetSettings : ITargetSettingsUser
    {
        internal static IRegisteredTargetSetting SoftMotion
        {
            get
            {
                // Each read of SoftMotion calls RegisterSetting again and returns its result.
                return ((ITargetSettingsManager2)APEnvironment.TargetSettingsMgr).RegisterSetting(
                    "softmotion\\enabled",
                    0,
                    @"Defines whether SoftMotion is enabled by default for this device:
                0: SoftMotion is not enabled for this device. It can be enabled by a command.  [Default]
                1: SoftMotion is enabled for this device.  Use this value for motion controllers.",
                    "",
                    null,
                    null);
            }
        }
    }
}
