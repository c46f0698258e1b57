using Deployment.Repository.Versioning;

namespace Deployment.Repository.Package;

/// <summary>
/// A repository collection fixed to package repositories, keyed by PackageKey and SemanticVersion.
/// </summary>
public interface IPackageRepositoryCollection : IRepositoryCollection<IPackageRepository, PackageKey, SemanticVersion>
{
}
