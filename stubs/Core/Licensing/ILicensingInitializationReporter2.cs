// Stand-in for the host IDE platform: a licensing reporter that knows what it is used for.

namespace _3S.ElreVia.Core.Licensing
{
    public interface ILicensingInitializationReporter2 : ILicensingInitializationReporter
    {
        ReporterUsage Usage { get; set; }
    }
}
