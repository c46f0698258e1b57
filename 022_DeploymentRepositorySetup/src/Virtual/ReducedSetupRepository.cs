using Deployment.Common;
using Deployment.Repository.Virtual;

namespace Deployment.Repository.Setup.Virtual;

/// <summary>
/// Setup variant of ReducedRepositoryBase; only the artifact handler, SetupHandler.Bare, is
/// specific to setups.
/// </summary>
public class ReducedSetupRepository : ReducedRepositoryBase<SetupKey, SetupVersion>, ISetupRepository
{
    public ReducedSetupRepository(ReducedRepositoryConfiguration<SetupKey, SetupVersion> configuration, IEnvironment environment) : base(configuration, environment)
    {
    }

    public override IArtifactHandler<SetupKey, SetupVersion> ArtifactHandler => SetupHandler.Bare;
}
