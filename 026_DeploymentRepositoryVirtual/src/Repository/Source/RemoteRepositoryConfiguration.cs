namespace Deployment.Repository.Source;

/// <summary>
/// Configuration of type "Remote": the repository served at an address.
/// </summary>
public class RemoteRepositoryConfiguration<TKey, TVersion> : RepositoryConfigurationBase<TKey, TVersion>
{
    public string Url { get; set; }
}
