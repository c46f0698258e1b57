/*
 * Registered under a type GUID, the provider keeps no state and builds a new SoftMotionMetrics for
 * the given application GUID on every call.
 */
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Metrics;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    [TypeGuid("{8B2EAC8B-B4C6-4A00-967A-9E6F899FDFF9}")]
    public class SoftMotionMetricsProvider :
        ISoftMotionMetricsProvider
    {
        public ISoftMotionMetrics GetMetricsForApplication(Guid gdApp)
        {
            return new SoftMotionMetrics(gdApp);
        }
    }
}
