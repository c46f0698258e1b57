// Stand-in for the host IDE platform: one entry of the licensed software metrics of a device (a size in some unit, with entries below it).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace _3S.ElreVia.LicenseManagement
{
    public interface ILicensedSoftwareMetric
    {
        string Description { get; }

        Icon Icon { get; }

        ulong? Size { get; }

        string Unit { get; }

        Guid ObjectGuid { get; }

        IEnumerable<ILicensedSoftwareMetric> SubMetrics { get; }
    }
}
