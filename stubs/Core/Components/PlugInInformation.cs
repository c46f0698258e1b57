// Stand-in for the host IDE platform: what the plug-in cache knows of one plug-in.

namespace _3S.ElreVia.Core.Components
{
    public class PlugInInformation
    {
        public PlugInName Name { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Company { get; set; }

        public string[] LicenseProtectionData { get; set; } = new string[0];

        public string[] AlternativeLicenseProtectionData { get; set; }
    }
}
