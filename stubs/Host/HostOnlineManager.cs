// Stand-in for the host IDE platform: the online applications and devices: no controller is ever connected, so none is found.
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{0C2D8E4A-71F5-4B3C-A6E9-5D18B7F42C61}"), SystemInterface("_3S.ElreVia.Core.Online.IOnlineManager")]
    public class HostOnlineManager : IOnlineManager11
    {
        public IOnlineApplication GetApplication(Guid applicationGuid)
        {
            return null;
        }

        public IOnlineDevice GetOnlineDevice(Guid deviceGuid)
        {
            return null;
        }

        public IOnlineVarRef CreateWatch(IVarRef varRef)
        {
            return null;
        }

        public event AfterApplicationLoginEventHandler AfterApplicationLogin;
        public event BeforeApplicationLogoutEventHandler BeforeApplicationLogout;
        public event AfterDeviceLogoutEventHandler AfterDeviceLogout;
        public event OperatingStateChangedEventHandler OperatingStateChanged;

        public IGateway[] GetGateways()
        {
            return new IGateway[0];
        }

        public IGatewayDriver[] GetGatewayDrivers()
        {
            return new IGatewayDriver[0];
        }

        public IGateway AddGateway(string stName, Guid driverGuid, IGatewayParams gatewayParams)
        {
            throw new ArgumentException("No gateway driver is installed for " + driverGuid);
        }

        public IOnlineDevice CreateOnlineDevice(string stGatewayName, IDeviceAddress address)
        {
            throw new ArgumentException("No gateway is named " + stGatewayName);
        }

        public IOnlineDevice CreateOnlineDevice(string stGatewayName, IDeviceAddress address, IDeviceIdentification deviceIdentification, bool bCheckDeviceId)
        {
            return CreateOnlineDevice(stGatewayName, address);
        }
    }
}
