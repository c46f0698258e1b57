// Stand-in for the host IDE platform: the device editor that holds the connector editors.
using System;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditor
{
    public interface IConnectorEditorFrame
    {
        IConnector GetConnector(int nConnectorId, bool bToModify = false);

        IDeviceObject GetAssociatedDeviceObject(bool bToModify);

        event EventHandler OnlineStateChanged;
    }
}
