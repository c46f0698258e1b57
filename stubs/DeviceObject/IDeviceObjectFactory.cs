// Stand-in for the host IDE platform: the factory of device objects (arguments: type, id, version, module id, ...).
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObjectFactory : IObjectFactory
    {
    }
}
