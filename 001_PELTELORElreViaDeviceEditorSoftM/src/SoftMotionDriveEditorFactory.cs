using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Gives the device editor the SoftMotion drive editor for the drive connectors of a device.
    /// </summary>
    [TypeGuid("{6E0B5C21-93D4-4F7A-8A52-1C7E3D9F4B08}")]
    public class SoftMotionDriveEditorFactory : IConnectorEditorFactory
    {
        public IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter)
        {
            return GetMatch(deviceObject, connector) < 0 ? null : new SoftMotionDriveEditor(connector.ModuleType) { ConnectorId = connector.ConnectorId };
        }

        public int GetMatch(IDeviceObject deviceObject, IConnector connector)
        {
            return APEnvironment.StaticSoftMotionEditor.IsSMDriveModuleType(connector.ModuleType) ? 100 : -1;
        }
    }
}
