// Stand-in for the host IDE platform: options of a login.
using System;

namespace _3S.ElreVia.OnlineCommands
{
    [Flags]
    public enum LoginServiceFlags
    {
        None = 0,
        ChangeOnlineOfflineDevices = 1
    }
}
