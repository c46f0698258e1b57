// Stand-in for the host IDE platform: the title and text of a licence agreement that a plug-in adds to the About dialog.

namespace _3S.ElreVia.Core.Components
{
    public interface IAdditionalLicenseAgreementInformation
    {
        string Title { get; }

        string LicenseText { get; }
    }
}
