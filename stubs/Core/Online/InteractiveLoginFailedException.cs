// Stand-in for the host IDE platform: the login to a device failed, possibly after the user cancelled it.
using System;

namespace _3S.ElreVia.Core.Online
{
    public class InteractiveLoginFailedException : Exception
    {
        public InteractiveLoginFailedException(string stMessage, bool bShouldBeHandledSilently)
            : base(stMessage)
        {
            ShouldBeHandledSilently = bShouldBeHandledSilently;
        }

        public bool ShouldBeHandledSilently { get; }
    }
}
