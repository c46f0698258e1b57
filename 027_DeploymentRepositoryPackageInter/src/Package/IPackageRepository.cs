using Deployment.Common;
using Deployment.Repository.Versioning;

namespace Deployment.Repository.Package;

public interface IPackageRepository : IRepository<PackageKey, SemanticVersion>
{
    /// <summary>
    /// Reads the packages of this repository's content downloads.
    /// </summary>
    PackageHandler PackageHandler { get; }

    IEnvironment Environment { get; }
}
