// Stand-in for the host IDE platform: a device description's row of the device catalogue.
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class DeviceDescriptionNode : TreeTableViewNode
    {
        public DeviceDescriptionNode(IDeviceDescription description)
            : base(description.DeviceInfo.Name, description.DeviceInfo.Vendor, description.DeviceIdentification.Version, description.DeviceInfo.Description)
        {
            DeviceDescription = description;
        }

        public IDeviceDescription DeviceDescription { get; }
    }
}
