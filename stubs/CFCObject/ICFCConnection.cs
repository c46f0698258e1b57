// Stand-in for the host IDE platform: a connection between two CFC pins.

namespace _3S.ElreVia.CFCObject
{
    public interface ICFCConnection
    {
        ICFCPin SourcePin { get; set; }
        ICFCPin DestinationPin { get; set; }
        long SourcePinId { get; }
        long DestinationPinId { get; }
    }
}
