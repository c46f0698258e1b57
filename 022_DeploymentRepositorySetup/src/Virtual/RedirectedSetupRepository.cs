using Deployment.Common;
using Deployment.Repository.Virtual;

namespace Deployment.Repository.Setup.Virtual;

/// <summary>
/// Setup variant of RedirectedRepositoryBase; only the artifact handler, SetupHandler.Bare, is
/// specific to setups.
/// </summary>
public class RedirectedSetupRepository : RedirectedRepositoryBase<SetupKey, SetupVersion>, ISetupRepository
{
    public RedirectedSetupRepository(RedirectedRepositoryConfiguration<SetupKey, SetupVersion> configuration, IEnvironment environment) : base(configuration, environment)
    {
    }

    public override IArtifactHandler<SetupKey, SetupVersion> ArtifactHandler => SetupHandler.Bare;
}
