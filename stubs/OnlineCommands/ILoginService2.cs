// Stand-in for the host IDE platform: logs applications in to their devices.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.OnlineCommands
{
    public interface ILoginService2
    {
        void ConfigureLogin(object loginHandle, List<Guid> applicationGuids, LoginServiceFlags flags, object loginParameters, object loginCallback);

        bool BeginLogin(object loginHandle);

        void EndLogin(object loginHandle);
    }
}
