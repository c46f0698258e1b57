// Stand-in for the host IDE platform: a gateway of the online communication.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface IGateway
    {
        Guid Guid { get; }

        string Name { get; }

        Guid GatewayGuid { get; }

        string DriverName { get; }

        object[] DriverParameters { get; }

        bool IsConnected { get; }

        void Connect();

        void Disconnect();
    }
}
