using Deployment.Common;
using Deployment.Repository.Virtual;

namespace Deployment.Repository.Setup.Virtual;

/// <summary>
/// Setup variant of CombinedRepositoryBase; only the artifact handler, SetupHandler.Bare, is
/// specific to setups.
/// </summary>
public class CombinedSetupRepository : CombinedRepositoryBase<SetupKey, SetupVersion>, ISetupRepository
{
    public CombinedSetupRepository(CombinedRepositoryConfiguration<SetupKey, SetupVersion> configuration, IEnvironment environment) : base(configuration, environment)
    {
    }

    public override IArtifactHandler<SetupKey, SetupVersion> ArtifactHandler => SetupHandler.Bare;
}
