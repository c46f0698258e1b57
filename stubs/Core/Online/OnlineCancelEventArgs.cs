// Stand-in for the host IDE platform: the arguments of a cancellable online event.
using System;
using System.ComponentModel;

namespace _3S.ElreVia.Core.Online
{
    public class OnlineCancelEventArgs : CancelEventArgs
    {
        public OnlineCancelEventArgs(Guid objectGuid)
        {
            ObjectGuid = objectGuid;
        }

        public Guid ObjectGuid { get; }
    }
}
