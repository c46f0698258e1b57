using Deployment.Repository.Metadata;
using Deployment.Repository.Versioning;

namespace Deployment.Repository.Package.Metadata;

/// <summary>
/// What a package's "package.manifest" says about it. The paths name entries of the package.
/// </summary>
public class PackageManifest
{
    public PackageKey Key { get; set; }

    public SemanticVersion Version { get; set; }

    public LocalizedStringTable Name { get; set; }

    public LocalizedStringTable Description { get; set; }

    public string Vendor { get; set; }

    public string Copyright { get; set; }

    public SemanticVersion RequiredInstallerVersion { get; set; }

    /// <summary>
    /// The packages this one needs.
    /// </summary>
    public List<PackageKey> References { get; set; } = [];

    public List<PackageComponent> Components { get; set; } = [];

    public LocalizedStringTable HtmlPath { get; set; }

    public LocalizedStringTable LicenseAgreementPath { get; set; }

    public LocalizedStringTable ReadMePath { get; set; }

    public string IconPath { get; set; }
}
