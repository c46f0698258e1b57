// Stand-in for the host IDE platform: a device object that can be switched to simulation.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject4 : IDeviceObject
    {
        bool SimulationMode { get; }
    }
}
