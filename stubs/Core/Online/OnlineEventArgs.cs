// Stand-in for the host IDE platform: the arguments of an online event.
using System;

namespace _3S.ElreVia.Core.Online
{
    public class OnlineEventArgs : EventArgs
    {
        public OnlineEventArgs(Guid objectGuid)
        {
            ObjectGuid = objectGuid;
        }

        public Guid ObjectGuid { get; }

        public Guid GuidObject => ObjectGuid;
    }
}
