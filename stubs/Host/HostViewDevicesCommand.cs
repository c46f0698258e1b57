// Stand-in for the host IDE platform: View > Devices: opens the Devices navigator.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{BB84F6F0-CA28-4F90-924A-83D034B9DB79}")]
    public class HostViewDevicesCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostViewCategory));

        public override string Name => "Devices";

        public override string[] BatchCommand => new[] { "view", "devices" };

        public override void ExecuteBatch(string[] arguments)
        {
            SystemInstances.Engine.Frame.OpenView(TypeGuidAttribute.FromType(typeof(HostDeviceNavigatorViewFactory)).Guid, null);
        }
    }
}
