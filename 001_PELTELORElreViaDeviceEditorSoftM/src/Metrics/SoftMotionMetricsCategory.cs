/*
 * Category shared by the SoftMotion metrics: a constant description and icon, and a sort position
 * set by the provider that creates it.
 */
using _3S.ElreVia.LicenseManagement;
using static _3S.ElreVia.DeviceEditorSoftMotion.Metrics.SoftMotionMetricsCommon;
using System.Drawing;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{

    internal class SoftMotionMetricsCategory : ILicensedSoftwareMetricsCategory
    {
        internal SoftMotionMetricsCategory(int sortIndex) { SortOrder = sortIndex; }
        public string Description => Strings.SoftMotion;
        public Icon Icon => SoftMotionIcon;
        public int SortOrder { get; }
    }
}
