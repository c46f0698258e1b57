// Stand-in for the host IDE platform: finds the target settings of a device description.
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.Core.TargetSettings
{
    public interface ITargetSettingsProvider
    {
        ITargetSettings GetTargetSettingsById(IDeviceIdentification deviceIdentification);

        IRegisteredTargetSetting GetSetting(string stPath);
    }
}
