// Stand-in for the host IDE platform: a plug-in that changes the printed fields of a device's parameters.
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditor
{
    public interface IDeviceParameterPrintFactory
    {
        bool ChangeDevicePrintParameters(IDeviceObject deviceObject, IParameterSet parameterSet);

        string Value(IParameter parameter, IDataElement2 dataElement, string value);

        string VisibleName(IParameter parameter, IDataElement2 dataElement, string visibleName);

        string DefaultValue(IParameter parameter, IDataElement2 dataElement, string defaultValue);

        string Unit(IParameter parameter, IDataElement2 dataElement, string unit);

        string Description(IParameter parameter, IDataElement2 dataElement, string description);

        string BaseType(IParameter parameter, IDataElement2 dataElement, string baseType);
    }
}
