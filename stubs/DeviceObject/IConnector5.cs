// Stand-in for the host IDE platform: a connector of a device, version 5 (module iteration).

namespace _3S.ElreVia.DeviceObject
{
    public interface IConnector5 : IConnector
    {
        IIoModuleIterator CreateModuleIterator();
    }
}
