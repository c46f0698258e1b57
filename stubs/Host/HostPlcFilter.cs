// Stand-in for the host IDE platform: the device catalogue filter that selects the controllers: the programmable devices, which get a Plc Logic.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{2D72B7AE-0303-4E15-A024-3D4C4224FDD5}")]
    public class HostPlcFilter : IDeviceCatalogueFilter
    {
        public bool Match(IDeviceDescription device)
        {
            return device is HostDeviceDescription description && description.HasPlcLogic;
        }
    }
}
