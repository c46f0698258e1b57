// Stand-in for the host IDE platform: an element of a device parameter with its access right.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDataElement6 : IDataElement2
    {
        AccessRight GetAccessRight(bool bOnline);
    }
}
