// Stand-in for the host IDE platform: a category of the device catalogue.
using System;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceCategory
    {
        int Category { get; }

        string Name { get; }

        Guid ParentDeviceCategory { get; }
    }
}
