using System;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// The SoftMotion metrics (axes, axis groups, CNC interpolators) of an application.
    /// </summary>
    public interface ISoftMotionMetricsProvider
    {
        ISoftMotionMetrics GetMetricsForApplication(Guid gdApp);
    }
}
