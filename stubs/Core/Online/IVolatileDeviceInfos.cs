// Stand-in for the host IDE platform: what a device tells about itself while connected.

namespace _3S.ElreVia.Core.Online
{
    public interface IVolatileDeviceInfos
    {
        ITargetDescription2 VolatileTargetDescription { get; }
    }
}
