// Stand-in for the host IDE platform: the applications a login was for.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.OnlineCommands
{
    public class LoginServiceEventArgs : EventArgs
    {
        public LoginServiceEventArgs(IList<Guid> applicationObjectGuids)
        {
            ApplicationObjectGuids = applicationObjectGuids;
        }

        public IList<Guid> ApplicationObjectGuids { get; }
    }
}
