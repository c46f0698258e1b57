// Stand-in for the host IDE platform: the user's answer in the missing-licence dialog.

namespace _3S.ElreVia.Core.Licensing
{
    public enum MissingLicenseDialogResult
    {
        None,
        Ignore,
        Exit,
    }
}
