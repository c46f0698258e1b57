// Stand-in for the host IDE platform: a parameter of a device.

namespace _3S.ElreVia.DeviceObject
{
    public interface IParameter : IDataElement
    {
        long Id { get; }
        ChannelType ChannelType { get; }
        AccessRight GetAccessRight(bool bOnline);
        IIoMapping IoMapping { get; }
        uint GetBitSize();
    }
}
