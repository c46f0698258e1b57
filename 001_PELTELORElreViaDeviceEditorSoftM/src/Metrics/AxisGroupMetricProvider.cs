/*
 * Reports the license metric for axis groups and CNC interpolators together: a fixed product code,
 * texts, icon, sort order 1 and category index 1. Each application node's data has a combined Size
 * and one child metric for each kind. The tree built by the base provider drives Update on that
 * data. Update either clears all values or reads counts from a new SoftMotionMetrics for that
 * application.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.LicenseManagement;
using static _3S.ElreVia.DeviceEditorSoftMotion.Metrics.SoftMotionMetricsCommon;
using _3S.ElreVia.ApplicationObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    /// <summary>
    /// Provider-Object for one specific license class (axis group amount).
    /// </summary>
    [TypeGuid("{422E0967-ACDC-4D72-9AD9-5D3AB81DE3BC}")]
    public class AxisGroupMetricProvider : LicensedSoftMotionMetricProviderBase
    {
        public override uint ProductCode => 12296u;

        public override string UnitLicenseLimit =>
            Strings.NumberOfAxisGroupsAndCNCInterpolators;

        /// <summary>
        /// Singular only when Size is exactly 1; every other value, including the ulong.MaxValue
        /// shown without licensing, uses the plural.
        /// </summary>
        public override string Unit => Size == 1 ? Strings.Instance : Strings.Instances;

        public override string Description => Strings.NumberOfAxisGroupsAndCNCInterpolators;

        public override Icon Icon => AxisGroupIcon;

        public override int SortOrder => 1;

        public override ILicensedSoftwareMetricProvider Duplicate() => new AxisGroupMetricProvider();

        /// <summary>
        /// With licensing active the tooltip explains how the count is formed; otherwise it names
        /// the required minimum version.
        /// </summary>
        public override string GetMetricSizeToolTipText(bool bChildNode)
        {
            if (LicensingActive)
            {
                return Strings.TheSumOfTheNumberOfAxisGroupsAndCNCInterpolators;
            }
            return string.Format(Strings.TheSoftMotionVersionHasToBeAtLeast, MinFeatureVersion);
        }

        /// <summary>
        /// Factory the base provider passes to the application tree, which calls it once per
        /// application node.
        /// </summary>
        internal override Func<Guid, IApplicationMetricsTreeNodeData> CreateData =>
            ApplicationMetricsTreeNodeData.Create;

        /// <summary>
        /// Index 1 becomes the category's SortOrder; description and icon are the same for every
        /// SoftMotion category.
        /// </summary>
        public override ILicensedSoftwareMetricsCategory Category { get; } =
            new SoftMotionMetricsCategory(1);

        private class ApplicationMetricsTreeNodeData : IApplicationMetricsTreeNodeData
        {
            readonly Guid _gdApplication;
            public static ApplicationMetricsTreeNodeData Create(Guid gdApplication)
                => new ApplicationMetricsTreeNodeData(gdApplication);

            readonly AxisGroupMetrics
                _axisGroupMetrics = new AxisGroupMetrics(Strings.AxisGroups);
            readonly AxisGroupMetrics
                _cncInterpolatorMetrics = new AxisGroupMetrics(Strings.CNCInterpolators);
            private ApplicationMetricsTreeNodeData(Guid gdApplication)
            {
                _gdApplication = gdApplication;
            }

            public IEnumerable<ILicensedSoftwareMetric> Metrics
            {
                get
                {
                    yield return _axisGroupMetrics;
                    yield return _cncInterpolatorMetrics;
                }
            }

            public string Unit => Size == 1 ? Strings.Instance : Strings.Instances;

            public ulong? Size { get; private set; }

            /// <summary>
            /// Clearing, or inactive licensing, nulls Size and both children; otherwise Size comes
            /// from the combined count property and the children from the separate axis group and
            /// CNC interpolator counts.
            /// </summary>
            public void Update(bool bClear)
            {
                if (bClear || !LicensingActive)
                {
                    Size = null;
                    ClearMetrics();
                    return;
                }

                var softMotionMetrics = new SoftMotionMetrics(_gdApplication);
                // Size is read from the combined property rather than added up here, so it can
                // differ from the two child values only if SoftMotionMetrics reports them that
                // way.
                Size = (ulong)softMotionMetrics.NumAxisGroupsAndCNCInterpolators;

                UpdateMetrics(softMotionMetrics.NumAxisGroups, softMotionMetrics.NumCNCInterpolators);
            }

            /// <summary>
            /// Passing -1 makes AxisGroupMetrics.Update store a null Size.
            /// </summary>
            private void ClearMetrics() => UpdateMetrics(-1, -1);

            private void UpdateMetrics(int numAxisGroups, int numCNCInterpolators)
            {
                _axisGroupMetrics.Update(numAxisGroups);
                _cncInterpolatorMetrics.Update(numCNCInterpolators);
            }

        }

        private class AxisGroupMetrics : LicensedSoftMotionMetricBase
        {
            public AxisGroupMetrics(string description) : base(description) { }

            /// <summary>
            /// A negative count or inactive licensing stores null; for example, 2 with licensing
            /// active stores 2.
            /// </summary>
            public override void Update(int num)
            {
                if (num >= 0 && LicensingActive) Size = (ulong) num;
                else Size = null;
            }

            public override Icon Icon => AxisGroupIcon;

        }
    }
}
