// Stand-in for the host IDE platform: the driver settings of a device, with the PLC I/O mapping options.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDriverInfo12 : IDriverInfo
    {
        bool PlcAlwaysMapping { get; set; }

        AlwaysMappingMode PlcAlwaysMappingMode { get; set; }

        bool PlcCreateWarningsAsErros { get; set; }
    }
}
