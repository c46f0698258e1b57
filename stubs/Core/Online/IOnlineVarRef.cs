// Stand-in for the host IDE platform: a watched variable of an online application.
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineVarRef
    {
        VarRefState State { get; }
        object Value { get; }
        object PreparedValue { get; set; }
        IExpression Expression { get; }
        event OnlineVarRefEventHandler Changed;
        void Release();
        void SuspendMonitoring();
        void ResumeMonitoring();
    }
}
