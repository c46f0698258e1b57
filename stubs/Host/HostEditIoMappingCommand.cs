// Stand-in for the host IDE platform: Project > Edit I/O Mapping: opens the selected device in its editor, where its I/O mapping is.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{CE60CDD7-DA8F-4EC4-99E7-1186A1679776}")]
    public class HostEditIoMappingCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostObjectsCategory));

        public override string Name => "Edit I/O Mapping";

        public override bool Enabled => SelectedNode != null && typeof(IDeviceObject).IsAssignableFrom(SelectedNode.ObjectType);

        public override string[] BatchCommand => new[] { "device", "editiomapping" };

        public override void ExecuteBatch(string[] arguments)
        {
            if (!Enabled)
            {
                throw new InvalidOperationException("Select a device.");
            }
            new HostEditObjectCommand().ExecuteBatch(new[] { SelectedNode.ObjectGuid.ToString() });
        }
    }
}
