// Stand-in for the host IDE platform: a plug-in that tells which devices the navigator hides as disabled.
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceObject
{
    public interface IHideDeviceDisableFactory
    {
    }
}
