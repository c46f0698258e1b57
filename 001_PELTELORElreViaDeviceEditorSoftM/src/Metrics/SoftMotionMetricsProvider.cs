using System;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Metrics;

namespace PELTELOR.ElreVia.DeviceEditorSoftMotion.Metrics
{
    [TypeGuid("{8B2EAC8B-B4C6-4A00-967A-9E6F899FDFF9}")]
    public class SoftMotionMetricsProvider :
        ISoftMotionMetricsProvider
    {
        /// <summary>
        /// Returns a new metrics object for the given application on every call; nothing is cached.
        /// </summary>
        public ISoftMotionMetrics GetMetricsForApplication(Guid gdApp)
        {
            return new SoftMotionMetrics(gdApp);
        }
    }
}
