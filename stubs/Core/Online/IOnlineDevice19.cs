// Stand-in for the host IDE platform: the online connection to a device, version 19: the echo service.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineDevice19 : IOnlineDevice13
    {
        bool SendEchoService(bool bCheckDeviceId, out TimeSpan responseTime, out int nResponseTime);
    }
}
