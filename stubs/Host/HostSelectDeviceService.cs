// Stand-in for the host IDE platform: the device selection: no gateway is reached, so no controller is connected: it says so and selects none.
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{F1E632F2-0673-433D-898D-82A0728008EB}")]
    public class HostSelectDeviceService : ISelectDeviceService3
    {
        public void InvokeWithFilter(IWin32Window owner, out string stGatewayName, out ITargetDescription2 targetDescription, out IDeviceIdentification deviceIdentification, IDeviceIdentification filter, IGateway gateway, bool bShowManualSelection, bool bNoDeviceMessage)
        {
            SystemInstances.Engine.MessageService.Error("No controller is connected: no device can be selected.");
            stGatewayName = null;
            targetDescription = null;
            deviceIdentification = null;
        }
    }
}
