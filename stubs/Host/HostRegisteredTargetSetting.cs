// Stand-in for the host IDE platform: a registered target setting; a missing value reads as the default, and "1" or "true" read as true.
using System;
using _3S.ElreVia.Core.TargetSettings;

namespace _3S.ElreVia.Host
{
    public class HostRegisteredTargetSetting : IRegisteredTargetSetting
    {
        public HostRegisteredTargetSetting(string stPath, object defaultValue)
        {
            Path = stPath;
            DefaultValue = defaultValue;
        }

        public string Path { get; }

        public object DefaultValue { get; }

        public bool GetBoolValue(ITargetSettings targetSettings)
        {
            string stValue = targetSettings.GetStringValue(Path, Convert.ToString(DefaultValue)).Trim();
            return stValue == "1" || string.Equals(stValue, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }
    }
}
