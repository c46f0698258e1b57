// Stand-in for the host IDE platform: driver settings with the I/O application and the required libraries.
using System;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDriverInfo2 : IDriverInfo
    {
        Guid IoApplication { get; }
        IRequiredLibsList2 RequiredLibs { get; }
    }
}
