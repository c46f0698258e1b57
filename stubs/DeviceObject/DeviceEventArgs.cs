// Stand-in for the host IDE platform: a device of a project was changed (for example updated to another description).
using System;

namespace _3S.ElreVia.DeviceObject
{
    public class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
        }

        public int ProjectHandle { get; }

        public Guid ObjectGuid { get; }
    }
}
