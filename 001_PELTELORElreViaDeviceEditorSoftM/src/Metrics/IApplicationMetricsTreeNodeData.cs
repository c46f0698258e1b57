/*
 * Describes a metrics tree node's data: licensed metrics, a unit, an optional size, and an Update
 * refresh.
 */
using System.Collections.Generic;
using _3S.ElreVia.LicenseManagement;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    internal interface IApplicationMetricsTreeNodeData
    {
        void Update(bool bClear);
        IEnumerable<ILicensedSoftwareMetric> Metrics { get; }
        string Unit { get; }
        ulong? Size { get; }
    }
}
