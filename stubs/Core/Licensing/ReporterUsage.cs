// Stand-in for the host IDE platform: what a licensing reporter is used for.

namespace _3S.ElreVia.Core.Licensing
{
    public enum ReporterUsage
    {
        Startup,
        PlugInInstallation,
    }
}
