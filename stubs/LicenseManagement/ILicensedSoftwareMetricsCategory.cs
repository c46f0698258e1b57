// Stand-in for the host IDE platform: the category the licensed software metrics are shown under.

namespace _3S.ElreVia.LicenseManagement
{
    public interface ILicensedSoftwareMetricsCategory
    {
        string Description { get; }
    }
}
