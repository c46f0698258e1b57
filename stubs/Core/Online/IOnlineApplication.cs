// Stand-in for the host IDE platform: the online state of an application.

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineApplication
    {
        bool IsLoggedIn { get; }
        OperatingState OperatingState { get; }
        void WriteVariables(IOnlineVarRef[] varRefs);
        IOnlineDevice OnlineDevice { get; }
    }
}
