// Stand-in for the host IDE platform: a connector shown as its own object under a device.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.DeviceObject
{
    public interface IExplicitConnector : IObject
    {
        IDeviceObject GetDeviceObject();
    }
}
