// Stand-in for the host IDE platform: the driver settings of a device, version 5.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDriverInfo5 : IDriverInfo4
    {
        System.Guid BusCycleTaskGuid { get; set; }
    }
}
