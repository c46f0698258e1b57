/*
 * Adapts an IAdditionalLicenseAgreementInformation into an AboutLicenseEntry, passing its Title to
 * the base constructor and returning its LicenseText as Contents on each read.
 */
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMVersionHelp.AP
{
    internal class AdditionalLicenseEntry : AboutLicenseEntry
    {
        private readonly IAdditionalLicenseAgreementInformation licenseInfo;

        public AdditionalLicenseEntry(IAdditionalLicenseAgreementInformation licenseInfo)
            : base(licenseInfo.Title)
        {
            this.licenseInfo = licenseInfo;
        }

        internal override string Contents
        {
            get { return licenseInfo.LicenseText; }
        }
    }
}
