// Stand-in for the host IDE platform: a device object that sits in a slot of its parent.

namespace _3S.ElreVia.DeviceObject
{
    public interface ISlotDeviceObject : IDeviceObject
    {
        IDeviceObject GetDeviceObject();
        string[] GetPossibleInterfacesForPlug();
    }
}
