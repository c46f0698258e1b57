// Stand-in for the host IDE platform: the online applications and devices: no controller is ever connected, so none is found.
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{0C2D8E4A-71F5-4B3C-A6E9-5D18B7F42C61}"), SystemInterface("_3S.ElreVia.Core.Online.IOnlineManager")]
    public class HostOnlineManager : IOnlineManager
    {
        public IOnlineApplication GetApplication(Guid applicationGuid)
        {
            return null;
        }

        public IOnlineDevice GetOnlineDevice(Guid deviceGuid)
        {
            return null;
        }
    }
}
