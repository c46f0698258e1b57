// Stand-in for the host IDE platform: an installed device description of the repository.
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceDescription
    {
        IDeviceIdentification DeviceIdentification { get; }

        IDeviceInfo DeviceInfo { get; }

        bool AllowTopLevel { get; }
        bool HideInCatalogue { get; }
    }
}
