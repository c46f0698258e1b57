// Stand-in for the host IDE platform: the online applications and devices.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineManager
    {
        IOnlineApplication GetApplication(Guid applicationGuid);
        IOnlineDevice GetOnlineDevice(Guid deviceGuid);

        IGateway[] GetGateways();

        IGatewayDriver[] GetGatewayDrivers();

        IGateway AddGateway(string stName, Guid driverGuid, IGatewayParams gatewayParams);

        IOnlineDevice CreateOnlineDevice(string stGatewayName, IDeviceAddress address);
    }
}
