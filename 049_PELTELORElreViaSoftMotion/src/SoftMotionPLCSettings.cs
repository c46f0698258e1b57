using System.Linq;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// Works out the SoftMotion status of a PLC device from its target settings, its connectors and
    /// the registered disable hooks.
    /// </summary>
    [TypeGuid("{8B0D7B52-5C3E-4F0A-9D41-6E2F3A1C7B95}")]
    public class SoftMotionPLCSettings : ISoftMotionPLCSettings
    {
        public bool IsSoftMotionDisabled(IDeviceObject5 devPLC)
        {
            return IsSoftMotionDisabledS(devPLC);
        }

        public static bool IsSoftMotionDisabledS(IDeviceObject5 devPLC)
        {
            return GetStatus(devPLC) == ESoftMotionPLCStatus.Disabled;
        }

        public static bool IsSoftMotionEnabledS(IDeviceObject5 devPLC)
        {
            ESoftMotionPLCStatus status = GetStatus(devPLC);
            return status == ESoftMotionPLCStatus.Enabled || status == ESoftMotionPLCStatus.MotionPLC;
        }

        /// <summary>
        /// A motion controller (target setting softmotion\enabled) has SoftMotion built in; another
        /// device has it once the implicit axis-pool connector is there, and may get it if it can
        /// add that connector. A disable hook overrules all of these.
        /// </summary>
        public static ESoftMotionPLCStatus GetStatus(IDeviceObject5 devPLC)
        {
            if (devPLC == null || APEnvironment.SoftMotionDisableHooks.Any(hook => hook.IsSoftMotionDisabled(devPLC)))
                return ESoftMotionPLCStatus.Disabled;
            var ts = APEnvironment.TargetSettingsMgr.Settings.GetTargetSettingsById(devPLC.DeviceIdentificationNoSimulation);
            if (ts != null && LocalTargetSettings.SoftMotion.GetBoolValue(ts))
                return ESoftMotionPLCStatus.MotionPLC;
            if (CH.FindGeneralAxisPoolImplicitConnector(devPLC) != null)
                return ESoftMotionPLCStatus.Enabled;
            if (devPLC is IGenericInterfaceExtensionProvider giep && giep.IsFunctionAvailable("AddConnector"))
                return ESoftMotionPLCStatus.Possible;
            return ESoftMotionPLCStatus.Disabled;
        }
    }
}
