using _3S.ElreVia.CodeMeter;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Licensing;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GM.Main
{
    internal class LicensingInitializationReporter : ILicensingInitializationReporter2
    {
        /// <summary>
        /// Gets or sets the reporter usage.
        /// </summary>
        /// <value>The reporter usage.</value>
        public ReporterUsage Usage { get; set; }

        #region ILicensingInitializationReporter Members

        /// <summary>
        /// return whether a license scheme exists and can be used for a given plug-in
        /// also inspect a fallback license scheme
        /// </summary>
        /// <param name="plugInInfo">The plug in info.</param>
        /// <returns>true if a valid license scheme exists, false otherwise</returns>
        public bool CheckLicense(PlugInInformation plugInInfo)
        {
            if (plugInInfo == null)
            {
                throw new ArgumentNullException("plugInInfo");
            }
            if (plugInInfo.LicenseProtectionData == null)
            {
                throw new ArgumentNullException("plugInInfo.LicenseProtectionData");
            }

            // Only the "CodeMeter" scheme is checked here; an entry with another scheme counts as
            // unlicensed unless the alternative data holds a valid CodeMeter licence.
            if ((plugInInfo.LicenseProtectionData.Length != 0) &&
                (plugInInfo.LicenseProtectionData[0] == "CodeMeter"))
            {
                if (CheckLicense(plugInInfo.LicenseProtectionData))
                {
                    return true;
                }
            }
            // The alternative data may be null, unlike the primary data, and is tried only after
            // the primary check failed.
            if (plugInInfo.AlternativeLicenseProtectionData != null &&
                (plugInInfo.AlternativeLicenseProtectionData.Length != 0) &&
                (plugInInfo.AlternativeLicenseProtectionData[0] == "CodeMeter"))
            {
                if (CheckLicense(plugInInfo.AlternativeLicenseProtectionData))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// report a list of plug-ins for which no valid license schemes are available
        /// </summary>
        /// <param name="plugInInfos">The plug in info.</param>
        /// <returns>true if ok to continue without these licenses, false to terminate</returns>
        public bool ReportMissingLicenses(IEnumerable<PlugInInformation> plugInInfos)
        {
            List<RequiredLicenseInfo> missingLicenses = new List<RequiredLicenseInfo>();
            if (plugInInfos != null)
            {
                foreach (PlugInInformation plugIn in plugInInfos)
                {
                    // Field 1 may be a comma list of product items, as in CheckLicense; the first
                    // one is reported. Fewer than five fields throws, and that plug-in is left out.
                    if ((plugIn.LicenseProtectionData.Length != 0) && (plugIn.LicenseProtectionData[0] == "CodeMeter"))
                    {
                        try
                        {
                            uint productItem = uint.Parse(plugIn.LicenseProtectionData[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0]);
                            uint featureItem = uint.Parse(plugIn.LicenseProtectionData[2]);
                            String fk = plugIn.LicenseProtectionData[3];
                            String s5c = plugIn.LicenseProtectionData[4];
                            missingLicenses.Add(new RequiredLicenseInfo(productItem, featureItem, plugIn.Title, plugIn.Description, plugIn.Company, fk, s5c, false));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // Entries with empty protection data are not reported at all; other
                        // schemes are reported with zero product and feature items.
                        if (plugIn.LicenseProtectionData.Length != 0)
                        {
                            missingLicenses.Add(new RequiredLicenseInfo(0, 0, plugIn.Title,
                                                                        String.Format(Resources.UnknownLicenseSchemeX0,
                                                                                      plugIn.LicenseProtectionData[0],
                                                                                      plugIn.Description), plugIn.Company, String.Empty, String.Empty, false));
                        }
                    }
                }
            }
            return ReportMissingLicences(missingLicenses);
        }

        /// <summary>
        /// Reports the missing licences.
        /// </summary>
        /// <param name="missingLicenses">The missing licenses.</param>
        /// <returns>true if ok to continue without these licenses, false to terminate</returns>
        protected virtual bool ReportMissingLicences(List<RequiredLicenseInfo> missingLicenses)
        {
            MissingLicenseDialog dlg = new MissingLicenseDialog();
            dlg.ShowInTaskbar = true;
            dlg.ShowIcon = true;
            // The usage is mapped to the dialog enum by name, so both enums must keep matching
            // member names or Enum.Parse throws.
            dlg.Initialize(missingLicenses, (MissingLicenseDialogUsage)Enum.Parse(typeof(MissingLicenseDialogUsage), Usage.ToString()));
            dlg.ShowDialog();
            switch (dlg.Result)
            {
                case MissingLicenseDialogResult.Ignore:
                    return true;
                case MissingLicenseDialogResult.Exit:
                    return false;
                // Any dialog result other than Ignore or Exit ends the process with exit code 1
                // instead of returning.
                default:
                    Environment.Exit(1);
                    return false;
            }
        }

        /// <summary>
        /// Check license. Allow network licenses if requested.
        /// </summary>
        /// <param name="licenseProtectionData">The license protection data.</param>
        /// <returns>true if license is valid, false otherwise</returns>
        private bool CheckLicense(String[] licenseProtectionData)
        {
            try
            {
                // Field 1 may list several product items separated by commas, e.g. "12,,34" yields
                // 12 and 34; entries that do not parse as uint are dropped.
                String[] productItems = licenseProtectionData[1].Split(new []{','}, StringSplitOptions.RemoveEmptyEntries);
                uint featureItem = uint.Parse(licenseProtectionData[2]);
                bool allowNetwork = false;
                // Flags start at index 5 after the fixed fields (scheme, product items, feature
                // item and two strings); "AllowNetwork" anywhere there, matched case-sensitively,
                // enables network licences.
                for (int i = 5; i < licenseProtectionData.Length; i++)
                {
                    if (licenseProtectionData[i].Equals("AllowNetwork"))
                    {
                        allowNetwork = true;
                    }
                }
                var productItemList = new List<uint>();
                foreach (String item in productItems)
                {
                    uint itemOfInterest;
                    if (uint.TryParse(item, out itemOfInterest))
                    {
                        productItemList.Add(itemOfInterest);
                    }
                }
                // Reaching the return means the lookup found a dongle without throwing; any
                // exception from parsing, indexing or the lookup falls through to false.
                using (var cmDongle = CodeMeterDongle.FindByProductCode(productItemList, featureItem, allowNetwork, false))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        #endregion
    }

    /// <summary>
    /// Console variant: prints missing licences to standard error and lets startup continue, but
    /// exits the process once it has been called more than five times.
    /// </summary>
    internal class NoUiLicensingInitializationReporter : LicensingInitializationReporter
    {
        /// <summary>
        /// Static, so the count is shared by all instances of this reporter for the whole process.
        /// </summary>
        private static int nCounter;

        /// <summary>
        /// Report missing licences and return after 5 iterations!
        /// </summary>
        /// <param name="missingLicenses">The missing licenses.</param>
        /// <returns></returns>
        protected override bool ReportMissingLicences(List<RequiredLicenseInfo> missingLicenses)
        {
            foreach (RequiredLicenseInfo rli in missingLicenses)
            {
                Console.Error.WriteLine(rli.ToString());
            }
            // Calls 1 to 5 sleep for 500 ms and return true; the sixth call resets the counter and
            // exits with code 1.
            if (nCounter >= 5)
            {
                nCounter = 0;
                Environment.Exit(1);
            }
            else
            {
                System.Threading.Thread.Sleep(500);
                nCounter++;
            }
            return true;
        }
    }

    /// <summary>
    /// Variant that reports nothing and always answers false, i.e. does not continue without the
    /// missing licences.
    /// </summary>
    internal class SkipUnlicensedPluginsLicensingInitializationReporter : LicensingInitializationReporter
    {
        /// <summary>
        /// Report missing licences and return always false
        /// </summary>
        /// <param name="missingLicenses">The missing licenses.</param>
        /// <returns></returns>
        protected override bool ReportMissingLicences(List<RequiredLicenseInfo> missingLicenses)
        {
            return false;
        }
    }
}
