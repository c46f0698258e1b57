/*
 * Shared SoftMotion metrics settings: a profile-version check that decides whether licensing is
 * active, icons that switch to the error icon when it is not, product codes, sort indices, and a
 * download metric that reports the invalid product code.
 */
using System;
using _3S.ElreVia.LicenseManagement;
using _3S.ElreVia.DeviceEditorSoftMotion.Properties;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    internal static class SoftMotionMetricsCommon
    {
        internal const int CONVERSION_FACTOR = 1;
        internal static readonly Version MinFeatureVersion = new Version("4.14.0.0");
        internal static bool LicensingActive {
            get { return APEnvironment.SoftMotionProfileMgr.CurrentVersion >= MinFeatureVersion; }
        }
        /// <summary>
        /// Each icon re-reads LicensingActive on every get, so a profile change shows on the next
        /// read.
        /// </summary>
        internal static System.Drawing.Icon ApplicationIcon { get { return LicensingActive ? Resources.Application : Resources.Error; } }
        internal static System.Drawing.Icon SoftMotionIcon { get { return LicensingActive ? Resources.SoftMotion : Resources.Error; } }
        /// <summary>
        /// Axes reuse the SoftMotion icon.
        /// </summary>
        internal static System.Drawing.Icon AxisIcon { get { return LicensingActive ? Resources.SoftMotion : Resources.Error; } }
        internal static System.Drawing.Icon AxisGroupIcon { get { return LicensingActive ? Resources.AxisGroupObject : Resources.Error; } }

        internal static class ProductCodes
        {
            internal const int INVALID = -1;
            internal const int AXES = 0x3007;
            internal const int AXIS_GROUPS = 0x3008;
        }

        internal static class SortOrder
        {
            /// <summary>
            /// Axes take index 0 and axis groups index 1.
            /// </summary>
            internal const int AXES_INDEX = 0;
            internal const int AXIS_GROUPS_INDEX = 1;
        }
    }

    internal class InvalidMetricCheckableDuringDownload : _3S.ElreVia.Core.Online.OnlineManager.ILicensedSoftwareMetricCheckableDuringDownload
    {
        public int ProductCode { get { return SoftMotionMetricsCommon.ProductCodes.INVALID; } }

        /// <summary>
        /// Reports long.MaxValue with the shared conversion factor of 1.
        /// </summary>
        public long Value { get { return long.MaxValue; } }
        public uint ConversionFactor { get { return SoftMotionMetricsCommon.CONVERSION_FACTOR; } }
    }
}
