// Stand-in for the host IDE platform: a device object that tells its identification apart from simulation.
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceObject5 : IDeviceObject4
    {
        IDeviceIdentification DeviceIdentificationNoSimulation { get; }
    }
}
