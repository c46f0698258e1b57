using System.Collections.Generic;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// The SoftMotion objects of one application, by name and counted.
    /// </summary>
    public interface ISoftMotionMetrics
    {
        IEnumerable<string> RealAxes { get; }

        IEnumerable<string> VirtualAxes { get; }

        IEnumerable<string> CNCInterpolators { get; }

        IEnumerable<string> AxisGroups { get; }

        int NumRealAxes { get; }

        int NumVirtualAxes { get; }

        int NumCNCInterpolators { get; }

        int NumAxisGroups { get; }
    }
}
