// Stand-in for the host IDE platform: the driver settings of a device object, held in memory.
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDriverInfo : IDriverInfo12, IDriverInfo8
    {
        public bool PlcAlwaysMapping { get; set; }

        public AlwaysMappingMode PlcAlwaysMappingMode { get; set; }

        public bool PlcCreateWarningsAsErros { get; set; }

        public bool EnableDiagnosis { get; set; }

        public System.Guid BusCycleTaskGuid { get; set; }
    }
}
