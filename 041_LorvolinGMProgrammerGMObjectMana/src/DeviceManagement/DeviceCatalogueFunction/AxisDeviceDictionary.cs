/*
 * Holds a static lookup of five version strings in which each key maps to an identical value, so
 * callers can test membership or get the same string back.
 */
using System.Collections.Generic;

namespace Lorvolin.GMProgrammer.GMObjectManagement.DeviceManagement.DeviceCatalogueFunction
{
    public class AxisDeviceDictionary
    {
        public readonly static Dictionary<string, string> AXISDEVICEDICTIONARY = new Dictionary<string, string>{
            {"1.0.3.0","1.0.3.0"},
            {"1.2.1.0","1.2.1.0"},
            {"1.3.2.0","1.3.2.0"},
            {"1.3.4.0","1.3.4.0"},
            {"1.4.1.0","1.4.1.0"}
        };
    }
}
