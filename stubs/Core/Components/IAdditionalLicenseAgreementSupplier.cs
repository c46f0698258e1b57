// Stand-in for the host IDE platform: a plug-in that adds licence agreements to the About dialog.
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Components
{
    public interface IAdditionalLicenseAgreementSupplier
    {
        IEnumerable<IAdditionalLicenseAgreementInformation> AdditionalLicenseAgreements { get; }
    }
}
