// Stand-in for the host IDE platform: the target settings of the device descriptions, and the settings registered by the plug-ins; there are no device descriptions, so a reload reads nothing.
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.TargetSettings;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{5B0F8C2E-3D71-4E9A-9C64-2A7E1F0D8B35}"), SystemInterface("_3S.ElreVia.Core.TargetSettings.ITargetSettingsManager")]
    public class HostTargetSettingsManager : ITargetSettingsManager2
    {
        private readonly Dictionary<string, IRegisteredTargetSetting> registered = new Dictionary<string, IRegisteredTargetSetting>();

        public ITargetSettingsProvider Settings { get; } = new HostTargetSettingsProvider();

        public void Reload()
        {
        }

        public IRegisteredTargetSetting RegisterSetting(string stPath, object defaultValue, string stDescription, string stGroup, object minValue, object maxValue)
        {
            if (!registered.TryGetValue(stPath, out IRegisteredTargetSetting setting))
            {
                registered[stPath] = setting = new HostRegisteredTargetSetting(stPath, defaultValue);
            }
            return setting;
        }
    }
}
