// Stand-in for the host IDE platform: the login service: no controller is ever connected here, so every login is refused and no login ever finishes.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.OnlineCommands;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{560CFF22-3AAB-4707-853D-91B6D702C666}")]
    public class HostLoginService : ILoginService, ILoginService2
    {
        private readonly Dictionary<object, List<Guid>> configuredLogins = new Dictionary<object, List<Guid>>();

        public event CompoundLoginFinishedHandler CompoundLoginFinished;

        public void ConfigureLogin(object loginHandle, List<Guid> applicationGuids, LoginServiceFlags flags, object loginParameters, object loginCallback)
        {
            configuredLogins[loginHandle] = applicationGuids;
        }

        public bool BeginLogin(object loginHandle)
        {
            if (!configuredLogins.ContainsKey(loginHandle))
            {
                throw new InvalidOperationException("The login was not configured.");
            }
            return false;
        }

        public void EndLogin(object loginHandle)
        {
            configuredLogins.Remove(loginHandle);
        }
    }
}
