// Stand-in for the host IDE platform: a plug-in editor for one connector of a device, giving its pages to the device editor.
using System;

namespace _3S.ElreVia.DeviceEditor
{
    public interface IConnectorEditor : IDisposable
    {
        IEditorPage[] Pages { get; }

        int ConnectorId { get; set; }

        IConnectorEditorFrame ConnectorEditorFrame { get; set; }

        HideParameterDelegate GetParameterFilter();

        void Reload();

        void Save(bool bCommit);
    }
}
