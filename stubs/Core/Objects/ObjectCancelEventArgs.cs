// Stand-in for the host IDE platform: an object-manager event that a handler can refuse.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class ObjectCancelEventArgs : ObjectEventArgs
    {
        public ObjectCancelEventArgs(int nProjectHandle, Guid objectGuid)
            : base(nProjectHandle, objectGuid)
        {
        }

        public Exception CancelException { get; private set; }

        public void Cancel(Exception reason)
        {
            if (CancelException == null)
                CancelException = reason;
        }
    }
}
