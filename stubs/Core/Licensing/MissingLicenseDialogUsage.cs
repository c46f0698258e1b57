// Stand-in for the host IDE platform: what the missing-licence dialog is shown for.

namespace _3S.ElreVia.Core.Licensing
{
    public enum MissingLicenseDialogUsage
    {
        Startup,
        PlugInInstallation,
    }
}
