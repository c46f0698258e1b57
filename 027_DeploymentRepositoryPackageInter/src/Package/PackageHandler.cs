using Deployment.Common;
using Deployment.Repository.Metadata;
using Deployment.Repository.Package.Content;
using Deployment.Repository.Package.Internal;
using Deployment.Repository.Package.Metadata;
using Deployment.Repository.Versioning;

namespace Deployment.Repository.Package;

/// <summary>
/// The package artifact handler: keys and versions through one shared bare handler, and the
/// reading of packages from content downloads.
/// </summary>
public sealed class PackageHandler : IArtifactHandler<PackageKey, SemanticVersion>
{
    /// <summary>
    /// One static instance, so every PackageHandler compares and parses keys and versions the same
    /// way.
    /// </summary>
    private static readonly PackageHandlerBare s_bare = new();

    /// <summary>
    /// Reading content needs the environment, so it is per instance and not on Bare.
    /// </summary>
    private readonly PackageContentHandler _contentHandler;

    public PackageHandler(IEnvironment environment)
    {
        _contentHandler = new PackageContentHandler(environment);
    }

    /// <summary>
    /// The shared handler, for callers that need no environment.
    /// </summary>
    public static IArtifactHandler<PackageKey, SemanticVersion> Bare => s_bare;

    /// <summary>
    /// The members below give the same results as Bare.
    /// </summary>
    public IComparer<PackageKey> KeyComparer => s_bare.KeyComparer;

    public IComparer<SemanticVersion> VersionComparer => s_bare.VersionComparer;

    public string UrlPart => s_bare.UrlPart;

    public PackageKey GetKeyFromConfigurationString(string s) => s_bare.GetKeyFromConfigurationString(s);

    public PackageKey GetKeyFromDictionary(IDictionary<string, string> dictionary) => s_bare.GetKeyFromDictionary(dictionary);

    public SemanticVersion GetVersionFromConfigurationString(string s) => s_bare.GetVersionFromConfigurationString(s);

    public SemanticVersion GetVersionFromDictionary(IDictionary<string, string> dictionary) => s_bare.GetVersionFromDictionary(dictionary);

    public void PutKeyIntoDictionary(PackageKey key, IDictionary<string, string> dictionary) => s_bare.PutKeyIntoDictionary(key, dictionary);

    public void PutVersionIntoDictionary(SemanticVersion version, IDictionary<string, string> dictionary) => s_bare.PutVersionIntoDictionary(version, dictionary);

    /// <summary>
    /// Each content member reads the given download through the instance's content handler.
    /// </summary>
    public OpenPackageResult OpenPackage(RepositoryContentDownload download) => _contentHandler.OpenPackage(download);

    public PackageManifest GetPackageManifest(RepositoryContentDownload download) => _contentHandler.GetPackageManifest(download);

    public ICollection<string> GetTags(RepositoryContentDownload download) => _contentHandler.GetTags(download);

    public SemanticVersion GetLanguageModelVersion(RepositoryContentDownload download) => _contentHandler.GetLanguageModelVersion(download);

    public LocalizedStreamTable GetReadMe(RepositoryContentDownload download) => _contentHandler.GetReadMe(download);

    public LocalizedStreamTable GetLicenseAgreement(RepositoryContentDownload download) => _contentHandler.GetLicenseAgreement(download);

    public CertificateInfo GetCertificateInfo(RepositoryContentDownload download) => _contentHandler.GetCertificateInfo(download);

    public void FillBrowseData(PackageBrowseData browseData, RepositoryContentDownload download) => _contentHandler.FillBrowseData(browseData, download);

    public void ValidateDownload(RepositoryContentDownload download) => _contentHandler.ValidateDownload(download);
}
