/*
 * Reports the axis-count license metric: a fixed product code, texts, icon, sort order 0 and
 * category index 0. Each application node's data holds a total Size plus two child metrics, one
 * for real axes and one for virtual axes. The base provider's tree calls Update on that data when
 * code changes. Update either clears all three values or reads fresh counts from a
 * SoftMotionMetrics built for that application.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.LicenseManagement;
using static _3S.ElreVia.DeviceEditorSoftMotion.Metrics.SoftMotionMetricsCommon;
using System.Drawing;
using _3S.ElreVia.ApplicationObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    /// <summary>
    /// Provider-Object for one specific license class (axis amount).
    /// </summary>
    [TypeGuid("{54C77D1A-7682-4E90-80A2-89CBFB8FC15D}")]
    public class AxesMetricProvider : LicensedSoftMotionMetricProviderBase
    {
        public override uint ProductCode => 12295u;

        public override string UnitLicenseLimit => Strings.NumberOfAxes;

        /// <summary>
        /// Singular only when Size is exactly 1; 0 and the ulong.MaxValue that the base returns
        /// without licensing both give the plural.
        /// </summary>
        public override string Unit => Size == 1 ? Strings.Axis : Strings.Axes;

        public override string Description => Strings.NumberOfAxes;

        public override Icon Icon => AxisIcon;

        public override int SortOrder => 0;

        public override ILicensedSoftwareMetricProvider Duplicate() => new AxesMetricProvider();
        
        /// <summary>
        /// When licensing is active the tooltip describes how the count is formed; otherwise it
        /// gives the required minimum version.
        /// </summary>
        public override string GetMetricSizeToolTipText(bool bChildNode)
        {
            if (LicensingActive)
            {
                return Strings.TheMaximumOfTheNumberOfRealAndVirtualAxes;
            }
            return string.Format(Strings.TheSoftMotionVersionHasToBeAtLeast, MinFeatureVersion);
        }

        /// <summary>
        /// Handed by the base Initialize to ApplicationTreeMetricsCollection, which calls it once
        /// per application node.
        /// </summary>
        internal override Func<Guid, IApplicationMetricsTreeNodeData> CreateData =>
            ApplicationMetricsTreeNodeData.Create;

        /// <summary>
        /// Index 0 becomes the category's SortOrder; the description and icon are shared by all
        /// SoftMotion categories.
        /// </summary>
        public override ILicensedSoftwareMetricsCategory Category { get; } =
            new SoftMotionMetricsCategory(0);

        private class ApplicationMetricsTreeNodeData : IApplicationMetricsTreeNodeData
        {
            readonly Guid _gdApplication;
            public static ApplicationMetricsTreeNodeData Create(Guid gdApplication)
                => new ApplicationMetricsTreeNodeData(gdApplication);

            readonly AxesMetrics _realAxesMetrics = new AxesMetrics(Strings.RealAxes);
            readonly AxesMetrics _virtualAxesMetrics = new AxesMetrics(Strings.VirtualAxes);
            private ApplicationMetricsTreeNodeData(Guid gdApplication)
            {
                _gdApplication = gdApplication;
            }

            public IEnumerable<ILicensedSoftwareMetric> Metrics
            {
                get
                {
                    yield return _realAxesMetrics;
                    yield return _virtualAxesMetrics;
                }
            }

            public string Unit => Size == 1 ? Strings.Axis : Strings.Axes;

            public ulong? Size { get; private set; }

            /// <summary>
            /// A clear request or inactive licensing sets Size and both child sizes to null;
            /// otherwise Size takes NumAxes and the children take the real and virtual counts.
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
                Size = (ulong) softMotionMetrics.NumAxes;
                UpdateMetrics(softMotionMetrics.NumRealAxes, softMotionMetrics.NumVirtualAxes);
            }

            /// <summary>
            /// -1 is the value that AxesMetrics.Update turns into a null Size.
            /// </summary>
            private void ClearMetrics() => UpdateMetrics(-1, -1);

            private void UpdateMetrics(int numRealAxes, int numVirtualAxes)
            {
                _realAxesMetrics.Update(numRealAxes);
                _virtualAxesMetrics.Update(numVirtualAxes);
            }

        }

        private class AxesMetrics : LicensedSoftMotionMetricBase
        {
            public AxesMetrics(string description) : base(description) { }

            /// <summary>
            /// Example: Update(3) with licensing active gives Size 3, while Update(-1) or inactive
            /// licensing gives null.
            /// </summary>
            public override void Update(int num)
            {
                if (num >= 0 && LicensingActive) Size = (ulong)num;
                else Size = null;
            }

            public override Icon Icon => AxisIcon;

        }

    }
}
