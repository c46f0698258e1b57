using Deployment.Common;
using Deployment.Repository.Virtual;

namespace Deployment.Repository.Setup.Virtual;

/// <summary>
/// Setup variant of CachedRepositoryBase; only the artifact handler, SetupHandler.Bare, is specific
/// to setups.
/// </summary>
public class CachedSetupRepository : CachedRepositoryBase<SetupKey, SetupVersion>, ISetupRepository
{
    public CachedSetupRepository(CachedRepositoryConfiguration<SetupKey, SetupVersion> configuration, IEnvironment environment) : base(configuration, environment)
    {
    }

    public override IArtifactHandler<SetupKey, SetupVersion> ArtifactHandler => SetupHandler.Bare;
}
