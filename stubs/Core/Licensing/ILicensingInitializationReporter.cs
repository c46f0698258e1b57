// Stand-in for the host IDE platform: asked by the plug-in cache about plug-ins that declare licence protection.
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Core.Licensing
{
    public interface ILicensingInitializationReporter
    {
        bool CheckLicense(PlugInInformation plugInInfo);

        bool ReportMissingLicenses(IEnumerable<PlugInInformation> plugInInfos);
    }
}
