// Stand-in for the host IDE platform: Project > Scan for Devices: looks for the devices on the bus of the selected device through its controller; no controller is ever connected here, so it says so.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{8132A088-3905-4F28-ACDB-836621827CEB}")]
    public class HostDeviceScannerCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostObjectsCategory));

        public override string Name => "Scan for Devices...";

        public override bool Enabled => SelectedNode != null && typeof(IDeviceObject).IsAssignableFrom(SelectedNode.ObjectType);

        public override string[] BatchCommand => new[] { "device", "scan" };

        public override void ExecuteBatch(string[] arguments)
        {
            throw new InvalidOperationException("No controller is connected: no devices can be scanned.");
        }
    }
}
