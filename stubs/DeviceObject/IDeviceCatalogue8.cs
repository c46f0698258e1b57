// Stand-in for the host IDE platform: the device catalogue control that lists the installed device descriptions.
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceCatalogue8 : IDeviceCatalogue
    {
        Control Control { get; }

        event EventHandler SelectionChanged;

        event EventHandler CatalogueTreeDoubleClick;

        void BeginUpdate();

        void EndUpdate();

        IDeviceDescription SelectedDevice { get; }

        IDeviceIdentification[] SelectedDeviceIds { get; set; }

        IDeviceIdentification Context { get; set; }

        IDeviceIdentification[] AllowOnly { get; set; }

        AddDeviceContext AddDeviceContext { get; set; }
    }
}
