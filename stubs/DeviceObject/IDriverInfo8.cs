// Stand-in for the host IDE platform: the driver settings of a device, with the device diagnosis switch.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDriverInfo8 : IDriverInfo5
    {
        bool EnableDiagnosis { get; set; }
    }
}
