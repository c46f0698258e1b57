// Stand-in for the host IDE platform: a filtered set of devices kept by the device manager.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceManagerBuffer
    {
        IEnumerable<Guid> DeviceGuids { get; }
    }
}
