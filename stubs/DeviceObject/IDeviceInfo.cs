// Stand-in for the host IDE platform: the descriptive data of a device description.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceInfo
    {
        string Name { get; }

        string Vendor { get; }

        string Description { get; }

        int[] Categories { get; }
    }
}
