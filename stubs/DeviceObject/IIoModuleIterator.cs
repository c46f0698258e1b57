// Stand-in for the host IDE platform: walks the I/O modules below a connector.

namespace _3S.ElreVia.DeviceObject
{
    public interface IIoModuleIterator
    {
        bool MoveToFirstChild();

        IIoModule Current { get; }
    }
}
