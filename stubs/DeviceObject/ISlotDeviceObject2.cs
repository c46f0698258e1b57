// Stand-in for the host IDE platform: a slot device object, second version.

namespace _3S.ElreVia.DeviceObject
{
    public interface ISlotDeviceObject2 : ISlotDeviceObject
    {
        bool HasDevice { get; }
    }
}
