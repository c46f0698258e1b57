// Stand-in for the host IDE platform: the device catalogue control.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceCatalogue
    {
        IDeviceCatalogueFilter Filter { get; set; }
        IDeviceCatalogueFilter CreateChildConnectorFilter(string[] interfaces);
    }
}
