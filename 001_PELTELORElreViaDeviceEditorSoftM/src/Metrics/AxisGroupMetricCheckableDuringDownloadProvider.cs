using _3S.ElreVia.Core.Online;
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.LicenseManagement;
using static _3S.ElreVia.DeviceEditorSoftMotion.Metrics.SoftMotionMetricsCommon;


namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    /// <summary>
    /// This class is used to provide an object
    /// that implements the <see cref="OnlineManager.ILicensedSoftwareMetricCheckableDuringDownload"/>
    /// interface and is used to warn the user if there are potentially too many axis group
    /// objects in their application and offer them the download anyway or abort the download. 
    /// </summary>
    [TypeGuid("{8ADC5BA1-E618-4C1F-B985-7B77ED10EF96}")]
    public class AxisGroupMetricCheckableDuringDownloadProvider
        : OnlineManager.ILicensedSoftwareMetricCheckableDuringDownloadProvider
    {
        public OnlineManager.ILicensedSoftwareMetricCheckableDuringDownload
            GetMetricForApplication(int iProjectHandle, Guid gdApp)
        {
            var softMotionMetrics = new SoftMotionMetrics(gdApp);
            // As for axes: reported when licensing is active or the sum is zero, otherwise
            // invalid.
            if (LicensingActive || softMotionMetrics.NumAxisGroupsAndCNCInterpolators == 0)
                return new AxisGroupMetricCheckableDuringDownload(softMotionMetrics.NumAxisGroupsAndCNCInterpolators);
            else 
                return new InvalidMetricCheckableDuringDownload();
        }

        public void Initialize(bool firstCall)
        {
        }

        private class AxisGroupMetricCheckableDuringDownload
            : OnlineManager.ILicensedSoftwareMetricCheckableDuringDownload
        {
            public AxisGroupMetricCheckableDuringDownload(long value) 
                => Value = value;

            /// <summary>
            /// Must match the axis group provider's product code.
            /// </summary>
            public int ProductCode => 12296;

            public long Value { get; }

            /// <summary>
            /// A conversion factor of 1 passes the sum through unchanged, e.g. 2 groups and 1
            /// interpolator give 3.
            /// </summary>
            public uint ConversionFactor => 1; //Value right now is already an integer
        }
    }
}
