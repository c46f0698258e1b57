// Stand-in for the host IDE platform: a category row of the device catalogue below its parent category's row.
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class SubCategoryNode : DefinedDeviceCategoryNode
    {
        public SubCategoryNode(IDeviceCategory category)
            : base(category)
        {
        }
    }
}
