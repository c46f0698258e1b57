using ELREVIA.APPlugInAnalyzer;
using Deployment.Repository.Package.Metadata;
using Deployment.Repository.Versioning;
using Deployment.Search.Package.Internal;

namespace Deployment.Search.Package;

/// <summary>
/// What the index keeps about one package.
/// </summary>
public class PackageSearchPayload : ISearchPayload
{
    public string ETag { get; set; }

    public PackageManifest PackageManifest { get; set; }

    /// <summary>
    /// The package's plug-ins; null when they could not be analysed.
    /// </summary>
    public PlugInBundle PlugInBundle { get; set; }

    public ICollection<string> Tags { get; set; }

    public SemanticVersion LanguageModelVersion { get; set; }
}
