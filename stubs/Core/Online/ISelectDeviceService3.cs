// Stand-in for the host IDE platform: the dialog that scans the network through a gateway and lets the user pick a device.
using System.Windows.Forms;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.Core.Online
{
    public interface ISelectDeviceService3
    {
        void InvokeWithFilter(IWin32Window owner, out string stGatewayName, out ITargetDescription2 targetDescription, out IDeviceIdentification deviceIdentification, IDeviceIdentification filter, IGateway gateway, bool bShowManualSelection, bool bNoDeviceMessage);
    }
}
