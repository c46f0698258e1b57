// Stand-in for the host IDE platform: the Device command category of the menus (the device
// commands of SoftMotion and the axis group are in it).
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{61ACA6D6-F298-47be-972E-99601E7E9410}")]
    public class HostDeviceCategory : ICommandCategory
    {
        public string Text => "Device";

        public string Description => string.Empty;
    }
}
