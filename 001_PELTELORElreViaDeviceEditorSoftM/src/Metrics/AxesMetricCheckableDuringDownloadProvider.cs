using System;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.LicenseManagement;
using static _3S.ElreVia.DeviceEditorSoftMotion.Metrics.SoftMotionMetricsCommon;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    /// <summary>
    /// This class is used to provide an object
    /// that implements the <see cref="OnlineManager.ILicensedSoftwareMetricCheckableDuringDownload"/>
    /// interface and is used to warn the user if there are potentially too many axes
    /// in their application and offer them the download anyway or abort the download. 
    /// </summary>
    [TypeGuid("{2C233450-B0DF-4593-BD13-FD5B7D4C35A5}")]
    public class AxesMetricCheckableDuringDownloadProvider :
        OnlineManager.ILicensedSoftwareMetricCheckableDuringDownloadProvider
    {
        /// <summary>
        /// The checked value is reported when licensing is active, or when there are no axes at
        /// all; otherwise an invalid metric is returned.
        /// </summary>
        public OnlineManager.ILicensedSoftwareMetricCheckableDuringDownload
            GetMetricForApplication(int iProjectHandle, Guid gdApp)
        {
            var softMotionMetrics = new SoftMotionMetrics(gdApp);
            if (LicensingActive || softMotionMetrics.NumAxes == 0)
                return new AxesMetricCheckableDuringDownload(softMotionMetrics.NumAxes);
            else
                return new InvalidMetricCheckableDuringDownload();
        }

        public void Initialize(bool firstCall)
        {
        }

        private class AxesMetricCheckableDuringDownload :
            OnlineManager.ILicensedSoftwareMetricCheckableDuringDownload
        {
            public AxesMetricCheckableDuringDownload(long value)
                => Value = value;

            /// <summary>
            /// Must match the axes provider's product code.
            /// </summary>
            public int ProductCode => 12295;

            public long Value { get; }

            /// <summary>
            /// A conversion factor of 1 passes the count through unchanged, e.g. 5 axes stay 5.
            /// </summary>
            public uint ConversionFactor => 1; //Value right now is already an integer

        }
    }
}
