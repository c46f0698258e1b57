// Stand-in for the host IDE platform: a filtered set of devices, worked out again on each read.
using System;
using System.Collections.Generic;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDeviceManagerBuffer : IDeviceManagerBuffer
    {
        private readonly Func<IEnumerable<Guid>> deviceGuids;

        public HostDeviceManagerBuffer(Func<IEnumerable<Guid>> deviceGuids)
        {
            this.deviceGuids = deviceGuids;
        }

        public IEnumerable<Guid> DeviceGuids => deviceGuids();
    }
}
