// Stand-in for the host IDE platform: the catalogue data of a device description: name, vendor, description, categories and the name a new device gets.
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDeviceInfo : IDeviceInfo2
    {
        public HostDeviceInfo(string stName, string stVendor, string stDescription, int[] categories, string stDefaultInstanceName)
        {
            Name = stName;
            Vendor = stVendor;
            Description = stDescription;
            Categories = categories;
            DefaultInstanceName = stDefaultInstanceName;
        }

        public string Name { get; }

        public string Vendor { get; }

        public string Description { get; }

        public int[] Categories { get; }

        public string DefaultInstanceName { get; }
    }
}
