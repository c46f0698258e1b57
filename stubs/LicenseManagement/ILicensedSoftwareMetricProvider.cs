// Stand-in for the host IDE platform: a plug-in that measures one licensed software metric of a device's applications.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.LicenseManagement
{
    public interface ILicensedSoftwareMetricProvider
    {
        ulong Size { get; }

        IEnumerable<ILicensedSoftwareMetric> Metrics { get; }

        void Initialize(int nProjectHandle, Guid deviceGuid);
    }
}
