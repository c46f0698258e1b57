using Deployment.Common;
using Deployment.Repository.Virtual;

namespace Deployment.Repository.Setup.Virtual;

/// <summary>
/// Setup variant of CachedKeysAndVersionsRepositoryBase; its only setup-specific part is the
/// artifact handler, SetupHandler.Bare.
/// </summary>
public class CachedKeysAndVersionsSetupRepository : CachedKeysAndVersionsRepositoryBase<SetupKey, SetupVersion>, ISetupRepository
{
    public CachedKeysAndVersionsSetupRepository(CachedKeysAndVersionsRepositoryConfiguration<SetupKey, SetupVersion> configuration, IEnvironment environment) : base(configuration, environment)
    {
    }

    public override IArtifactHandler<SetupKey, SetupVersion> ArtifactHandler => SetupHandler.Bare;
}
