using Deployment.Repository.Versioning;

namespace Deployment.Repository.Package.Metadata;

/// <summary>
/// What a repository lists about one package, filled from its manifest.
/// </summary>
public class PackageBrowseData : ArtifactBrowseData<PackageKey, SemanticVersion>
{
    public PackageBrowseData(PackageKey key, SemanticVersion version) : base(key, version)
    {
    }

    public string Vendor { get; set; }

    public string Copyright { get; set; }

    public SemanticVersion RequiredInstallerVersion { get; set; }

    public List<PackageKey> References { get; set; }

    public List<PackageComponent> Components { get; set; }

    public bool Is64BitCompatible { get; set; }

    public ICollection<string> Tags { get; set; }

    public SemanticVersion LanguageModelVersion { get; set; }

    /// <summary>
    /// The manifest's version, which may carry build metadata the repository's version lacks.
    /// </summary>
    public void SetVersion(SemanticVersion version) => Version = version;
}
