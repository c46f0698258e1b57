// Stand-in for the host IDE platform: a driver through which a gateway is reached.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface IGatewayDriver
    {
        Guid DriverGuid { get; }

        IGatewayParams CreateParams();
    }
}
