// Stand-in for the host IDE platform: a plug-in that scores and creates connector editors for a device's connectors.
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditor
{
    public interface IConnectorEditorFactory
    {
        IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter);

        int GetMatch(IDeviceObject deviceObject, IConnector connector);
    }
}
