// Stand-in for the host IDE platform: the driver settings of a device, with how the device diagnosis checkbox is shown.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDriverInfo13 : IDriverInfo12
    {
        DiagnosisCheckboxMode DiagnosisCheckboxMode { get; }
    }
}
