// Stand-in for the host IDE platform: the target settings by device; there are no device descriptions and no setting definitions, so none are found.
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.TargetSettings;

namespace _3S.ElreVia.Host
{
    public class HostTargetSettingsProvider : ITargetSettingsProvider
    {
        public ITargetSettings GetTargetSettingsById(IDeviceIdentification deviceIdentification)
        {
            return deviceIdentification == null ? null : HostDeviceRepository.Find(deviceIdentification);
        }

        public IRegisteredTargetSetting GetSetting(string stPath)
        {
            return null;
        }
    }
}
