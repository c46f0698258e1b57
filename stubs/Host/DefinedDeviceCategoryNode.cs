// Stand-in for the host IDE platform: a top-level category row of the device catalogue, for a registered device category.
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class DefinedDeviceCategoryNode : TreeTableViewNode
    {
        public DefinedDeviceCategoryNode(IDeviceCategory category)
            : base(category.Name, string.Empty, string.Empty, string.Empty)
        {
            DeviceCategory = category;
        }

        public IDeviceCategory DeviceCategory { get; }
    }
}
