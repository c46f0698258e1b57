// Stand-in for the host IDE platform: opens devices in the stand-in's device editor.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{3B1C6E52-8F47-4D0A-9C25-7A4E1D6B9F30}")]
    public class HostDeviceEditorViewFactory : IEditorViewFactory
    {
        public string Name => "Device editor";

        public string Description => "Shows the pages of the connector editors of a device.";

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            return typeof(IDeviceObject).IsAssignableFrom(objectType);
        }

        public IEditorView Create()
        {
            return new HostDeviceEditor();
        }
    }
}
