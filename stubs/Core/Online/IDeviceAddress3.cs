// Stand-in for the host IDE platform: a device address, third version.

namespace _3S.ElreVia.Core.Online
{
    public interface IDeviceAddress3 : IDeviceAddress
    {
        IVolatileDeviceInfos VolatileInfos { get; }
    }
}
