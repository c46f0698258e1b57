// Stand-in for the host IDE platform: the online applications and devices.
using System;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineManager
    {
        IOnlineApplication GetApplication(Guid applicationGuid);
        IOnlineDevice GetOnlineDevice(Guid deviceGuid);
        IOnlineVarRef CreateWatch(IVarRef varRef);
        event AfterApplicationLoginEventHandler AfterApplicationLogin;
        event BeforeApplicationLogoutEventHandler BeforeApplicationLogout;
        event AfterDeviceLogoutEventHandler AfterDeviceLogout;
        event OperatingStateChangedEventHandler OperatingStateChanged;

        IGateway[] GetGateways();

        IGatewayDriver[] GetGatewayDrivers();

        IGateway AddGateway(string stName, Guid driverGuid, IGatewayParams gatewayParams);

        IOnlineDevice CreateOnlineDevice(string stGatewayName, IDeviceAddress address);
    }
}
