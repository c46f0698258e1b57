namespace Deployment.Repository.Setup;

/// <summary>
/// A collection of setup repositories over the same key and version types.
/// </summary>
public interface ISetupRepositoryCollection : IRepositoryCollection<ISetupRepository, SetupKey, SetupVersion>
{
}
