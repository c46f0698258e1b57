// Stand-in for the host IDE platform: the online manager's types for the licensed amounts an application uses, checked against the licences on the controller before a download.
using System;

namespace _3S.ElreVia.Core.Online
{
    public static class OnlineManager
    {
        public interface ILicensedSoftwareMetricCheckableDuringDownload
        {
            int ProductCode { get; }

            long Value { get; }

            uint ConversionFactor { get; }
        }

        public interface ILicensedSoftwareMetricCheckableDuringDownloadProvider
        {
            void Initialize(bool bFirstCall);

            ILicensedSoftwareMetricCheckableDuringDownload GetMetricForApplication(int nProjectHandle, Guid applicationGuid);
        }
    }
}
