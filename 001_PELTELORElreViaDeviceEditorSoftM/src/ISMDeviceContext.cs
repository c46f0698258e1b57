using System;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// What a page of the SoftMotion drive editor knows of the drive it edits: its connector, its
    /// device, the device editor around it and the application the drive runs in.
    /// </summary>
    public interface ISMDeviceContext
    {
        IConnector GetConnector(bool bToModify);

        IDeviceObject GetDevice(bool loadAndWriteAccess);

        IConnectorEditorFrame GetConnectorEditorFrame();

        Guid GetAppGuid();
    }
}
