// Stand-in for the host IDE platform: the handler of a watched variable change.

namespace _3S.ElreVia.Core.Online
{
    public delegate void OnlineVarRefEventHandler(IOnlineVarRef varRef);
}
