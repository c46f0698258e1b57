// Stand-in for the host IDE platform: the identification of a module of a device.

namespace _3S.ElreVia.Core.Device
{
    public interface IModuleIdentification : IDeviceIdentification
    {
        string ModuleId { get; }
    }
}
