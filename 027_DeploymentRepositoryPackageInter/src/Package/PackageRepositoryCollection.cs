using Deployment.Repository.Versioning;

namespace Deployment.Repository.Package;

/// <summary>
/// Fixes the collection base to package keys and semantic versions and adds nothing else.
/// </summary>
public class PackageRepositoryCollection : RepositoryCollectionBase<IPackageRepository, PackageKey, SemanticVersion>, IPackageRepositoryCollection
{
}
