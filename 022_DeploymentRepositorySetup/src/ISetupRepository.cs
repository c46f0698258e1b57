namespace Deployment.Repository.Setup;

/// <summary>
/// A repository of setups, keyed by SetupKey and versioned by SetupVersion.
/// </summary>
public interface ISetupRepository : IRepository<SetupKey, SetupVersion>
{
}
