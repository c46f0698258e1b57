// Stand-in for the host IDE platform: a device of a project is about to be changed; a handler may cancel by setting an exception.
using System;

namespace _3S.ElreVia.DeviceObject
{
    public class DeviceCancelEventArgs : DeviceEventArgs
    {
        public DeviceCancelEventArgs(int nProjectHandle, Guid objectGuid)
            : base(nProjectHandle, objectGuid)
        {
        }

        public Exception CancelException { get; set; }
    }
}
