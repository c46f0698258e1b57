using Deployment.Common;
using Deployment.Repository.Source;

namespace Deployment.Repository.Setup.Source;

/// <summary>
/// A setup repository that only adds the setup artifact handler, SetupHandler.Bare, to
/// RemoteRepositoryBase.
/// </summary>
public class RemoteSetupRepository : RemoteRepositoryBase<SetupKey, SetupVersion>, ISetupRepository
{
    public RemoteSetupRepository(RemoteRepositoryConfiguration<SetupKey, SetupVersion> configuration, IEnvironment environment) : base(configuration, environment)
    {
    }

    public override IArtifactHandler<SetupKey, SetupVersion> ArtifactHandler => SetupHandler.Bare;
}
