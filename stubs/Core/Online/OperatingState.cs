// Stand-in for the host IDE platform: the operating state flags of an online application.
using System;

namespace _3S.ElreVia.Core.Online
{
    [Flags]
    public enum OperatingState
    {
        loggedIn = 1,
    }
}
