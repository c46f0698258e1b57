/*
 * Leaf metric used as a child of an application node, with a fixed description, an empty unit, no
 * sub-metrics and an empty object Guid. Subclasses supply the icon and turn a count into Size in
 * Update.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.LicenseManagement;
using System.Drawing;
using System.Linq;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    public abstract class LicensedSoftMotionMetricBase : ILicensedSoftwareMetric
    {
        public LicensedSoftMotionMetricBase(string description)
        {
            Description = description;
        }
        public string Description { get; }

        public ulong? Size { get; protected set; }
        public string Unit => "";

        public Guid ObjectGuid => Guid.Empty;

        public IEnumerable<ILicensedSoftwareMetric> SubMetrics => Enumerable.Empty<ILicensedSoftwareMetric>();

        public abstract void Update(int num);
        public abstract Icon Icon { get; }

    }
}
