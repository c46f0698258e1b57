// Stand-in for the host IDE platform: the online connection to a device, version 9, with the PLC shell.

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineDevice9 : IOnlineDevice3
    {
        IPLCShellServiceHandler CreatePLCShellServiceHandler();
    }
}
